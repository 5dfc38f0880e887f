namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// Lighter read of one price list and its lines, by key; same result shape as CRMDailyPriceByIdQuery.
/// </summary>
public class CRMDailyPriceByIdLightQuery : IRequest<Response<CRMDailyPriceByIdQueryDto>>
{
    public int PkfCRMDailyPrice { get; set; }
}
