/*
 * Checks four month-bound strings, runs a stored procedure with them and turns each returned row
 * into a DTO holding a Rate and a Total. The handler stops at the first null or empty input,
 * builds named parameters for ISqlRunService.GetSPRun and parses each row. Every failure, whether
 * a missing input or an exception, comes back as Succeeded false with Data null and a text in
 * Messages.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ReportDocs;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;

namespace CrmWebApi.Application.Features.Reports.Queries;

/// <summary>
/// Holds two pairs of bounds, the Month pair and the MonthOld pair. All four are required and are
/// passed to the procedure as given, with no format check here.
/// </summary>
public record ReportDashboardContactAllQuery : IRequest<Response<List<ReportDashboardContactAllDto>>>
{
    public string Month_From { get; set; }
    public string Month_To { get; set; }
    public string MonthOld_From { get; set; }
    public string MonthOld_To { get; set; }
} 

public class ReportDashboardContactAllQueryHandler : BaseRequestHandler<ReportDashboardContactAllQuery, Response<List<ReportDashboardContactAllDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly ISqlRunService sqlRunService;

    public ReportDashboardContactAllQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork,ISqlRunService sqlrunservice) : base(mapper)
    {
        _unitOfWork = unitOfWork; sqlRunService = sqlrunservice;
    }

    /// <summary>
    /// Inputs are checked in this order: Month_From, Month_To, MonthOld_To, then MonthOld_From. So
    /// when both MonthOld values are empty, the message is MonthOld_ToIsRequired. A whitespace-only
    /// value such as " " passes these checks.
    /// </summary>
    protected override async Task<Response<List<ReportDashboardContactAllDto>>> HandleRequestAsync(ReportDashboardContactAllQuery input, CancellationToken cancellationToken)
    {
        Response<List<ReportDashboardContactAllDto>> result = new Response<List<ReportDashboardContactAllDto>>();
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

            if (string.IsNullOrEmpty(input.MonthOld_To)) 
            {
                result.Succeeded = false;
                result.Data = null;
                result.Messages = "MonthOld_ToIsRequired";
                result.ErrorList = null;
                return result;
            }

            if (string.IsNullOrEmpty(input.MonthOld_From))
            {
                result.Succeeded = false;
                result.Data = null;
                result.Messages = "MonthOld_FromIsRequired";
                result.ErrorList = null;
                return result;
            }

            ///Stp RptStpDashboardContactAll_MiladiDate 
            List<string> columns = new List<string>(); columns.Add("Rate"); columns.Add("Total"); Dictionary<string, object> dicParameters = new Dictionary<string, object>();
            // Each @ parameter maps one to one onto a query field. The column list above names the
            // same Rate and Total fields that are later read from each row.
            dicParameters.Add("@Month_From", input.Month_From);
            dicParameters.Add("@Month_To", input.Month_To);
            dicParameters.Add("@MonthOld_From", input.MonthOld_From);
            dicParameters.Add("@MonthOld_To", input.MonthOld_To);
            var rows = await sqlRunService.GetSPRun(dicParameters, null, "[dbo].[RptStpDashboardContactAll_MiladiDate]", columns);
            // When GetSPRun returns null, Data is not assigned here. An empty row set yields an
            // empty list.
            if (rows != null)
            {
                if (result.Data == null) { result.Data = new List<ReportDashboardContactAllDto>(); }
                foreach (var item in rows)
                {
                    // Values are looked up by the lowercased column name, "rate" and "total". Rate
                    // goes through int.Parse, so "12" works but "12.5" throws. Total goes through
                    // long.Parse.
                    result.Data.Add(new ReportDashboardContactAllDto()
                    {
                        Rate = int.Parse(item[("Rate".ToLower())].ToString()),
                        Total = long.Parse(item[("Total".ToLower())].ToString()),
                    });
                }
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the procedure call or from a parse land here. Data is reset to null,
            // which drops any rows already added.
            result.Succeeded = false;
            result.Data = null;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }
}
