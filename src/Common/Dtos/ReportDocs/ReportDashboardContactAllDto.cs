/*
 * Holds one nullable int Rate and one nullable long Total.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs;

public class ReportDashboardContactAllDto
{
    public int? Rate { get; set; }
    public long? Total { get; set; }
}
