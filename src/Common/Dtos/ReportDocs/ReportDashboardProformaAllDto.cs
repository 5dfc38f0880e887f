/*
 * Total is decimal rather than long, so it can carry fractional amounts.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs;

public class ReportDashboardProformaAllDto
{
    public int? Rate { get; set; }
    public decimal? Total { get; set; }
}
