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
        // GroupJoin, SelectMany and DefaultIfEmpty together form a left join, so a value with no
        // matching property is still listed and takes its Title from the missing side.
        var data = _unitOfWork.CRMContactPropertyValues.GetAll
                            .GroupJoin(_unitOfWork.CRMContactProperties.GetAll,
                                val => val.FkfProperty,
                                prop => prop.PKFProperty,
                                (val, prop) => new { val, prop })
                            .SelectMany(g => g.prop.DefaultIfEmpty(),
                                (t1, t2) => new CRMContactPropertyValueGetDto
                                {
                                    PKFPropertyValue = t1.val.PKFPropertyValue,
                                    FkfCustomer = t1.val.FkfCustomer.Value,
                                    FkfProperty = t1.val.FkfProperty.Value,
                                    UserValue = t1.val.UserValue,
                                    Memo = t1.val.Memo,
                                    Title = t2.Title
                                })
                            .Where(x => x.FkfCustomer == input.contactId)
                            .ToListAsync();
        // A contact with no values yields an empty list, not an error.
        return new Response<List<CRMContactPropertyValueGetDto>>(await data);
    }
}
