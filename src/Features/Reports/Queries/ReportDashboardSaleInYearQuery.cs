/*
 * Builds a yearly sales dashboard report split by month. A MediatR query record carries the year,
 * and its handler passes it to the stored procedure [dbo].[RptStpDashboardSaleInYear]. The handler
 * rejects an empty Year first. It then maps each returned row into a ReportDashboardSaleInYearDto,
 * keeping the month as text and parsing the total as a decimal. Any exception, including a bad
 * total on one row, is caught and returned as a failed Response with the exception message.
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
/// Year is a nullable string and is sent to the procedure as text, without being converted to a
/// number here.
/// </summary>
public record ReportDashboardSaleInYearQuery : IRequest<Response<List<ReportDashboardSaleInYearDto>>>
{
    public string? Year { get; set; }



}


public class ReportDashboardSaleInYearQueryHandler : BaseRequestHandler<ReportDashboardSaleInYearQuery, Response<List<ReportDashboardSaleInYearDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly ISqlRunService sqlRunService;

    public ReportDashboardSaleInYearQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork, ISqlRunService sqlrunservice) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        sqlRunService = sqlrunservice;
    }

    /// <summary>
    /// Returns early without querying when Year is null or empty; otherwise one DTO is produced per
    /// returned row.
    /// </summary>
    protected override async Task<Response<List<ReportDashboardSaleInYearDto>>> HandleRequestAsync(ReportDashboardSaleInYearQuery input, CancellationToken cancellationToken)
    {
        Response<List<ReportDashboardSaleInYearDto>> result = new();
        try
        {

            if (string.IsNullOrEmpty(input.Year))
            {
                result.Succeeded = false;
                result.Data = null;
                // nameof yields the literal text YearIsRequired as the message.
                result.Messages = nameof(EnumExceptionList.YearIsRequired);
                result.ErrorList = null;
                return result;
            }

            // The row values are later read with the lowercased names month and total, derived
            // from the DTO property names.
            List<string> columns = new List<string> { "Month", "Total" };
            Dictionary<string, object> dicParameters = new();


            dicParameters.Add("@Year", input.Year);


            var rows = await sqlRunService.GetSPRun(dicParameters, null, "[dbo].[RptStpDashboardSaleInYear]", columns);
            if (rows != null)
            {
                if (result.Data == null)
                    result.Data = new List<ReportDashboardSaleInYearDto>();

                foreach (var item in rows)
                {

                    // Month is copied as its string form; Total uses decimal.Parse under the
                    // current culture, so an empty value throws FormatException and fails the
                    // whole request.
                    result.Data.Add(new ReportDashboardSaleInYearDto
                    {
                        Month = item[nameof(ReportDashboardSaleInYearDto.Month).ToLower()].ToString(),
                        Total = decimal.Parse(item[nameof(ReportDashboardSaleInYearDto.Total).ToLower()].ToString()),
                    });

                }
            }

        }
        catch (Exception ex)
        {
            // Clearing Data keeps a partially filled list from reaching the caller when a later
            // row fails.
            result.Succeeded = false;
            result.Data = null;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }





}
