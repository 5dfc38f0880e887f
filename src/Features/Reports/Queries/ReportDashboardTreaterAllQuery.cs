/*
 * Runs the dashboard report backed by the stored procedure [dbo].[RptStpDashboardTreaterAll] for a
 * given month. A MediatR query record carries Month and MonthOld, and the handler checks that
 * Month is present before calling the procedure through ISqlRunService. Each returned row is read
 * by its lowercased column names and parsed into a ReportDashboardTreaterAllDto with an int rate
 * and a long total. Errors from the call or from parsing are caught and reported as a failed
 * Response with the exception message.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Commons;
using CrmWebApi.Application.Common.Dtos.ReportDocs;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Reflection.PortableExecutable;
using System.Resources;
using CleanArchitecture.Application.Features;

namespace CrmWebApi.Application.Features.Reports.Queries;

/// <summary>
/// Both filters are nullable strings; only Month is checked as required by the handler.
/// </summary>
public record ReportDashboardTreaterAllQuery : IRequest<Response<List<ReportDashboardTreaterAllDto>>>
{
    public string? Month { get; set; }
    public string? MonthOld { get; set; }




}


public class ReportDashboardTreaterAllQueryHandler : BaseRequestHandler<ReportDashboardTreaterAllQuery, Response<List<ReportDashboardTreaterAllDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly ISqlRunService sqlRunService;

    public ReportDashboardTreaterAllQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork, ISqlRunService sqlrunservice) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        sqlRunService = sqlrunservice;
    }

    /// <summary>
    /// Returns early without querying when Month is null or empty; otherwise rows are mapped in the
    /// order they are returned.
    /// </summary>
    protected override async Task<Response<List<ReportDashboardTreaterAllDto>>> HandleRequestAsync(ReportDashboardTreaterAllQuery input, CancellationToken cancellationToken)
    {
        Response<List<ReportDashboardTreaterAllDto>> result = new();
        try
        {

            if (string.IsNullOrEmpty(input.Month))
            {
                result.Succeeded = false;
                result.Data = null;
                // The message is the enum member name text MonthIsRequired, produced by nameof.
                result.Messages = nameof(EnumExceptionList.MonthIsRequired);
                result.ErrorList = null;
                return result;
            }

            // The same names, lowercased to rate and total, are the keys used to read each row
            // below.
            List<string> columns = new List<string> { "Rate", "Total" };
            Dictionary<string, object> dicParameters = new();


            dicParameters.Add("@Month", input.Month);

            // MonthOld is passed through as given, including null, so @MonthOld is present on
            // every call.
            dicParameters.Add("@MonthOld", input.MonthOld);


            var rows = await sqlRunService.GetSPRun(dicParameters, null, "[dbo].[RptStpDashboardTreaterAll]", columns);
            if (rows != null)
            {
                if (result.Data == null)
                    result.Data = new List<ReportDashboardTreaterAllDto>();

                foreach (var item in rows)
                {

                    // int.Parse rejects a fractional rate such as 3.5 and long.Parse rejects an
                    // empty total; either throws, and the catch fails the request rather than
                    // skipping the row.
                    result.Data.Add(new ReportDashboardTreaterAllDto
                    {
                        Rate = int.Parse(item[nameof(ReportDashboardTreaterAllDto.Rate).ToLower()].ToString()),
                        Total = long.Parse(item[nameof(ReportDashboardTreaterAllDto.Total).ToLower()].ToString()),
                    });

                }
            }

        }
        catch (Exception ex)
        {
            // Data is set to null so that rows added before the error are discarded.
            result.Succeeded = false;
            result.Data = null;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }





}
