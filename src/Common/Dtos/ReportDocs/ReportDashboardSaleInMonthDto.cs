/*
 * Same shape as ReportDashboardContactAllDto: a nullable int Rate and a nullable long Total.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs;

public class ReportDashboardSaleInMonthDto
{
    public int? Rate { get; set; }
    public long? Total { get; set; }
}
