using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// A price list header with its lines, as read by ICrmDailyPriceDapperRepository and the by-id
/// queries. Same-named members are copied when it is mapped onto CRMDailyPrice.
/// </summary>
public class CRMDailyPriceByIdQueryDto : IMapFrom<CRMDailyPrice>
{
    public int PkfCRMDailyPrice { get; set; }
    public int AccYear { get; set; }
    public string? Version { get; set; }
    public string? ValidityFromDate { get; set; }
    public string? ValidityFromTime { get; set; }
    public string? ValidityToDate { get; set; }
    public string? ValidityToTime { get; set; }
    public List<CRMDailyPriceDetailByIdQueryDto> CrmDailyPriceDetailQueryDtos { get; set; } = new();
}
