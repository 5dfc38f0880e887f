namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// Key of the current price list (also the ProjectTo target over CRMDailyPrice).
/// </summary>
public class CurrentCRMDailyPriceQueryDto
{
    public int PkfCRMDailyPrice { get; set; }
}
