using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

namespace CrmWebApi.Application.Features.CRMDailyPriceByActives.Queries;

/// <summary>
/// The active price list; callers read Data.PkfCRMDailyPrice (0 or no Data when none is active).
/// </summary>
public class CRMDailyPriceByActiveQuery : IRequest<Response<CurrentCRMDailyPriceQueryDto>>
{
}
