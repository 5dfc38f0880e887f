/*
 * Pairs a string Month label with a nullable decimal Total.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs;

public class ReportDashboardSaleInYearDto
{
    public string? Month { get; set; }
    public decimal? Total { get; set; }
}
