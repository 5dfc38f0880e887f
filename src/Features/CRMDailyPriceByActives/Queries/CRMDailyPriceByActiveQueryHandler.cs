using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

namespace CrmWebApi.Application.Features.CRMDailyPriceByActives.Queries;

/// <summary>
/// The active price list is the current one: the list whose validity window holds now.
/// </summary>
public class CRMDailyPriceByActiveQueryHandler(ISender mediator, IMapper mapper)
    : BaseRequestHandler<CRMDailyPriceByActiveQuery, Response<CurrentCRMDailyPriceQueryDto>>(mapper)
{
    protected override Task<Response<CurrentCRMDailyPriceQueryDto>> HandleRequestAsync(CRMDailyPriceByActiveQuery input, CancellationToken cancellationToken)
        => mediator.Send(new CurrentCRMDailyPriceQuery(), cancellationToken);
}
