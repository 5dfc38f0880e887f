/*
 * Returns every stored property value of one contact, each paired with the title of the property
 * it fills. The query is built as one LINQ expression over the unit of work's repositories and
 * runs only when awaited, so the whole list goes out in a single Response.
 */
namespace CrmWebApi.Application.Features.CRMContactPropertyValues.Queries;

/// <summary>
/// CRMContactPropertyValueGetByContactQuery
/// </summary>
public record CRMContactPropertyValueGetByContactQuery(int contactId) : IRequest<Response<List<CRMContactPropertyValueGetDto>>>;

/// <summary>
/// CRMContactPropertyValueGetByContactQueryHandler
/// </summary>
public class CRMContactPropertyValueGetByContactQueryHandler(IMapper mapper
        , ISadraUnitOfWork unitOfWork) : BaseRequestHandler<CRMContactPropertyValueGetByContactQuery, Response<List<CRMContactPropertyValueGetDto>>>(mapper)
{
    private readonly ISadraUnitOfWork _unitOfWork = unitOfWork;

    protected override async Task<Response<List<CRMContactPropertyValueGetDto>>> HandleRequestAsync(CRMContactPropertyValueGetByContactQuery input, CancellationToken cancellationToken)
    {
        // GroupJoin followed by SelectMany over DefaultIfEmpty is the LINQ left-join form, so a
        // value row with no matching property row is still returned rather than dropped.
        var data = _unitOfWork.CRMContactPropertyValues.GetAll
                            .GroupJoin(_unitOfWork.CRMContactProperties.GetAll,
                                val => val.FkfProperty,
                                prop => prop.PKFProperty,
                                (val, prop) => new { val, prop })
                            .SelectMany(g => g.prop.DefaultIfEmpty(),
                                (joined, property) => new CRMContactPropertyValueGetDto
                                {
                                    PKFPropertyValue = joined.val.PKFPropertyValue,
                                    FkfCustomer = joined.val.FkfCustomer.Value,
                                    FkfProperty = joined.val.FkfProperty.Value,
                                    UserValue = joined.val.UserValue,
                                    Memo = joined.val.Memo,
                                    Title = property.Title
                                })
                            .Where(x => x.FkfCustomer == input.contactId)
                            .ToListAsync();
        return new Response<List<CRMContactPropertyValueGetDto>>(await data);
    }
}
