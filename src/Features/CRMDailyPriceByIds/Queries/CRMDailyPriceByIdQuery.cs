namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// One price list with all its lines (display names and codes included), by key.
/// </summary>
public class CRMDailyPriceByIdQuery : IRequest<Response<CRMDailyPriceByIdQueryDto>>
{
    public int PkfCRMDailyPrice { get; set; }
}
