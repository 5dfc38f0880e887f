/*
 * Looks up one contact property value by its primary key, reads it without change tracking, and
 * maps the entity to the outgoing DTO through the mapper handed to the base handler.
 */
namespace CrmWebApi.Application.Features.CRMContactPropertyValues.Queries;

public record CRMContactPropertyValueGetQuery(int id) : IRequest<Response<CRMContactPropertyValueGetDto>>;

public class CRMContactPropertyValueGetQueryHandler(IMapper mapper
        , ISadraUnitOfWork unitOfWork) : BaseRequestHandler<CRMContactPropertyValueGetQuery, Response<CRMContactPropertyValueGetDto>>(mapper)
{
    private readonly ISadraUnitOfWork _unitOfWork = unitOfWork;

    protected override async Task<Response<CRMContactPropertyValueGetDto>> HandleRequestAsync(CRMContactPropertyValueGetQuery input, CancellationToken cancellationToken)
    {
        var data = await _unitOfWork.CRMContactPropertyValues.GetAll
                          .Where(x => x.PKFPropertyValue == input.id)
                          .AsNoTracking()
                          .SingleOrDefaultAsync();

        var viewModel = _mapper.Map<CRMContactPropertyValueGetDto>(data);

        return new Response<CRMContactPropertyValueGetDto>(viewModel, true);
    }
}
