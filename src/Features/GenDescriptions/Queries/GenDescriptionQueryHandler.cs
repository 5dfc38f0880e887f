/*
 * Reads descriptions through the unit of work, filtering and ordering them in the database, and
 * projects them to DTOs with the mapping configuration.
 */
using CrmWebApi.Application.Common.Dtos.GenDescriptions;

namespace CrmWebApi.Application.Features.GenDescriptions.Queries;

/// <summary>
/// Lists the descriptions, only the active ones when OnlyIsActive is true, and only those of TypeId when given.
/// </summary>
public class GenDescriptionQueryHandler : BaseRequestHandler<GenDescriptionQuery, Response<List<GenDescriptionDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;

    public GenDescriptionQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<List<GenDescriptionDto>>> HandleRequestAsync(GenDescriptionQuery input, CancellationToken cancellationToken)
    {
        // A null OnlyIsActive counts as false, so every description is listed.
        bool onlyIsActive = input.OnlyIsActive ?? false;
        // A null TypeId switches its filter off inside the same predicate. Ordering by Id keeps
        // the list order stable.
        var result = await _unitOfWork.GenDescriptions.GetAll
            .Where(x => (!onlyIsActive || x.IsActive == true) && (input.TypeId == null || x.TypeId == input.TypeId))
            .OrderBy(x => x.Id)
            .ProjectToListAsync<GenDescriptionDto>(_mapper.ConfigurationProvider);
        return new Response<List<GenDescriptionDto>>(result);
    }
}
