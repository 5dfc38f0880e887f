/*
 * Checks a Month_From and Month_To pair, passes both to a stored procedure and maps each returned
 * row to a DTO with Rate and Total. A missing input or any exception ends in a Response with
 * Succeeded false and Data null. Rows are read by lowercased column name.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ReportDocs;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;

namespace CrmWebApi.Application.Features.Reports.Queries;

/// <summary>
/// Both bounds are required strings. They are sent to the procedure unchanged.
/// </summary>
public record ReportDashboardContactConvertQuery : IRequest<Response<List<ReportDashboardContactConvertDto>>>
{ public string Month_From { get; set; }
    public string Month_To { get; set; }
} 

public class ReportDashboardContactConvertQueryHandler : BaseRequestHandler<ReportDashboardContactConvertQuery, Response<List<ReportDashboardContactConvertDto>>>
{ 
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly ISqlRunService sqlRunService;
    
    public ReportDashboardContactConvertQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork, ISqlRunService sqlrunservice) : base(mapper)
    { 
        _unitOfWork = unitOfWork; sqlRunService = sqlrunservice;
    }

    /// <summary>
    /// Month_From is checked before Month_To, so when both are empty the message is
    /// Month_FromIsRequired. The success path sets no Succeeded value itself.
    /// </summary>
    protected override async Task<Response<List<ReportDashboardContactConvertDto>>> HandleRequestAsync(ReportDashboardContactConvertQuery input, CancellationToken cancellationToken)
    {
        Response<List<ReportDashboardContactConvertDto>> result = new Response<List<ReportDashboardContactConvertDto>>();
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

            ///Stp RptStpDashboardContactConvert_MiladiDate 
            List<string> columns = new List<string>(); columns.Add("Rate"); columns.Add("Total"); Dictionary<string, object> dicParameters = new Dictionary<string, object>();
            // These two @ parameters are the only ones sent. Their names must match the
            // procedure's parameters.
            dicParameters.Add("@Month_From", input.Month_From);
            dicParameters.Add("@Month_To", input.Month_To);
             
            var rows = await sqlRunService.GetSPRun(dicParameters, null, "[dbo].[RptStpDashboardContactConvert_MiladiDate]", columns);
            // A null result leaves Data unassigned. An empty result gives an empty list.
            if (rows != null)
            {
                if (result.Data == null) { result.Data = new List<ReportDashboardContactConvertDto>(); }
                foreach (var item in rows)
                {
                    // Rate is parsed as a double and then cast, so "12.7" becomes 12 by truncation
                    // toward zero. Total uses long.Parse, so a decimal text there throws and is
                    // caught below.
                    result.Data.Add(new ReportDashboardContactConvertDto()
                    {
                        Rate = (int)double.Parse(item[("Rate".ToLower())].ToString()),
                        Total = long.Parse(item[("Total".ToLower())].ToString()),
                    });
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception replaces partial results with Data null. The exception text goes into
            // Messages.
            result.Succeeded = false;
            result.Data = null;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }
}
