/*
 * Adds a Title to the rate and total, and here Total is an int, not a long.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs;

public class ReportDashboardContactInMonthDto
{
    public string? Title { get; set; }
    public int? Rate { get; set; }
    public int? Total { get; set; }
}
