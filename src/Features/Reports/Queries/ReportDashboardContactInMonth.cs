/*
 * Runs a stored procedure for one Month_From to Month_To range and returns one DTO per row with a
 * Title, Rate and Total. Inputs are checked for null or empty first, and the first missing one
 * ends the call. Any exception during the query or parsing is turned into a failed Response with
 * Data null.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ReportDocs;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using Resources;

namespace CrmWebApi.Application.Features.Reports.Queries;

/// <summary>
/// Both bounds are required. They are passed to the procedure as given.
/// </summary>
public record ReportDashboardContactInMonthQuery : IRequest<Response<List<ReportDashboardContactInMonthDto>>>
{
    public string Month_From { get; set; }
    public string Month_To { get; set; }
} 

public class ReportDashboardContactInMonthQueryHandler : BaseRequestHandler<ReportDashboardContactInMonthQuery, Response<List<ReportDashboardContactInMonthDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly ISqlRunService sqlRunService;

    public ReportDashboardContactInMonthQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork,ISqlRunService sqlrunservice) : base(mapper)
    {
        _unitOfWork = unitOfWork; sqlRunService = sqlrunservice;
    }

    /// <summary>
    /// Month_From is checked first, so it is the one reported when both are empty. Whitespace-only
    /// values pass.
    /// </summary>
    protected override async Task<Response<List<ReportDashboardContactInMonthDto>>> HandleRequestAsync(ReportDashboardContactInMonthQuery input, CancellationToken cancellationToken)
    {
        Response<List<ReportDashboardContactInMonthDto>> result = new Response<List<ReportDashboardContactInMonthDto>>();
        try
        {
            if (string.IsNullOrEmpty(input.Month_From))
            {
                result.Succeeded = false;
                result.Data = null;
                result.Messages = "Month_FromIsRequired";
                result.ErrorList = null;
                return result;
            }

            if (string.IsNullOrEmpty(input.Month_To))
            {
                result.Succeeded = false;
                result.Data = null;
                result.Messages = "Month_ToIsRequired";
                result.ErrorList = null;
                return result;
            } 
            // The three names listed here are the same three, lowercased, that are read back from
            // each row.
            List<string> columns = new List<string>();columns.Add("Rate");columns.Add("Title");columns.Add("Total");
            Dictionary<string, object> dicParameters = new Dictionary<string, object>();
            dicParameters.Add("@Month_From", input.Month_From);
            dicParameters.Add("@Month_To", input.Month_To); 

            // A null row set leaves Data unassigned. An empty one yields an empty list.
            var rows = await sqlRunService.GetSPRun(dicParameters, null, "[dbo].[RptStpDashboardContactInMonth_MiladiDate]", columns);
            if (rows != null)
            {
                if (result.Data == null) { result.Data = new List<ReportDashboardContactInMonthDto>(); }
                foreach (var item in rows)
                {
                    // Title is copied as text. Rate and Total are both parsed as doubles and cast
                    // to int, so "3.9" becomes 3. Because of that, a Total with a fractional part
                    // loses its fraction rather than throwing.
                    result.Data.Add(new ReportDashboardContactInMonthDto()
                    {

                        Title = item[("Title".ToLower())].ToString(),
                        Rate = (int)double.Parse(item[("Rate".ToLower())].ToString()),
                        Total = (int)double.Parse(item[("Total".ToLower())].ToString()),

                    });
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception, such as a missing key or unparsable number, drops rows already added.
            // The exception message becomes Messages.
            result.Succeeded = false;
            result.Data = null;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }
}
