/*
 * Takes two month strings, Month and MonthOld, runs a stored procedure with them and maps each row
 * to a DTO with Rate and Total. A missing input returns early with a fixed message, and any
 * exception gives Succeeded false with Data null.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ReportDocs;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;

namespace CrmWebApi.Application.Features.Reports.Queries;

/// <summary>
/// Both values are required. Each is sent as a single parameter rather than as a range.
/// </summary>
public record ReportDashboardProformaAllQuery : IRequest<Response<List<ReportDashboardProformaAllDto>>>
{
    public string Month { get; set; }
    public string MonthOld { get; set; }
} 

public class ReportDashboardProformaAllQueryHandler : BaseRequestHandler<ReportDashboardProformaAllQuery, Response<List<ReportDashboardProformaAllDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly ISqlRunService sqlRunService;

    public ReportDashboardProformaAllQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork,ISqlRunService sqlrunservice) : base(mapper)
    {
        _unitOfWork = unitOfWork; sqlRunService = sqlrunservice;
    }

    /// <summary>
    /// MonthOld is checked before Month, so if both are empty the message is MonthOldIsRequired.
    /// The success path sets no Succeeded value itself.
    /// </summary>
    protected override async Task<Response<List<ReportDashboardProformaAllDto>>> HandleRequestAsync(ReportDashboardProformaAllQuery input, CancellationToken cancellationToken)
    {
        Response<List<ReportDashboardProformaAllDto>> result = new Response<List<ReportDashboardProformaAllDto>>();
        try
        {
            if (string.IsNullOrEmpty(input.MonthOld))
            {
                result.Succeeded = false;
                result.Data = null;
                result.Messages = "MonthOldIsRequired";
                result.ErrorList = null;
                return result;
            }
            if (string.IsNullOrEmpty(input.Month))
            {
                result.Succeeded = false;
                result.Data = null;
                result.Messages = "MonthIsRequired";
                result.ErrorList = null;
                return result;
            }
             
            List<string> columns = new List<string>();columns.Add("Rate");columns.Add("Total");
            Dictionary<string, object> dicParameters = new Dictionary<string, object>();
            // The parameter names are @Month and @MonthOld, matching the query fields.
            dicParameters.Add("@Month", input.Month);
            dicParameters.Add("@MonthOld", input.MonthOld); 
            var rows = await sqlRunService.GetSPRun(dicParameters, null, "[dbo].[RptStpDashboardProformaAll]", columns);
            // When no row set comes back, Data stays unassigned. An empty row set gives an empty
            // list.
            if (rows != null)
            {
                if (result.Data == null) { result.Data = new List<ReportDashboardProformaAllDto>(); }
                foreach (var item in rows)
                {
                    // Rate uses int.Parse, so "7" works but "7.0" throws. Total uses long.Parse.
                    // Keys are the lowercased names "rate" and "total".
                    result.Data.Add(new ReportDashboardProformaAllDto()
                    {
                        Rate = int.Parse(item[("Rate".ToLower())].ToString()),
                        Total = long.Parse(item[("Total".ToLower())].ToString()), 
                    });
                }
            }
        }
        catch (Exception ex)
        {
            // Parse or procedure errors end here. Data is cleared even if some rows were already
            // mapped.
            result.Succeeded = false;
            result.Data = null;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }
}
