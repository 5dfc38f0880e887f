using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// Key of the current price list (also the ProjectTo target over CRMDailyPrice).
/// </summary>
public class CurrentCRMDailyPriceQueryDto : IMapFrom<CRMDailyPrice>
{
    public int PkfCRMDailyPrice { get; set; }
}
