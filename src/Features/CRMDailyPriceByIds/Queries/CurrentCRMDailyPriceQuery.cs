namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// The price list in effect now; Data is null when there is none.
/// </summary>
public class CurrentCRMDailyPriceQuery : IRequest<Response<CurrentCRMDailyPriceQueryDto>>
{
}
