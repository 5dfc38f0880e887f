/*
 * Unlike the other dashboard rows, Rate here is a double, so it can be fractional.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs;

public class ReportDashboardTreaterDetailsDto
{
    public string? Title { get; set; }
    public long? Amount { get; set; }
    public double? Rate { get; set; }
}
