/*
 * Runs the detailed dashboard report backed by the stored procedure
 * [dbo].[RptStpDashboardTreaterDetails] for one month. A MediatR query record supplies Month and
 * MonthOld, and the handler checks that Month is present. It then sends only @Month to the
 * procedure. Each returned row is turned into a ReportDashboardTreaterDetailsDto with a double
 * rate, a text title and a long amount. Any exception, such as a value that does not parse, is
 * caught and returned as a failed Response with its message.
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
/// Query record; Month is required by the handler, while MonthOld is not read by it.
/// </summary>
public record ReportDashboardTreaterDetailsQuery : IRequest<Response<List<ReportDashboardTreaterDetailsDto>>>
{
    public string? Month { get; set; }
    public string? MonthOld { get; set; }




}


public class ReportDashboardTreaterDetailsQueryHandler : BaseRequestHandler<ReportDashboardTreaterDetailsQuery, Response<List<ReportDashboardTreaterDetailsDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly ISqlRunService sqlRunService;

    public ReportDashboardTreaterDetailsQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork, ISqlRunService sqlrunservice) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        sqlRunService = sqlrunservice;
    }

    /// <summary>
    /// Returns early without querying when Month is null or empty; otherwise each row becomes one
    /// DTO, in the procedure's order.
    /// </summary>
    protected override async Task<Response<List<ReportDashboardTreaterDetailsDto>>> HandleRequestAsync(ReportDashboardTreaterDetailsQuery input, CancellationToken cancellationToken)
    {
        Response<List<ReportDashboardTreaterDetailsDto>> result = new();
        try
        {

            if (string.IsNullOrEmpty(input.Month))
            {
                result.Succeeded = false;
                result.Data = null;
                // nameof gives the plain text MonthIsRequired as the message.
                result.Messages = nameof(EnumExceptionList.MonthIsRequired);
                result.ErrorList = null;
                return result;
            }

            // Three columns are read back, keyed by the lowercased property names rate, title and
            // amount.
            List<string> columns = new List<string> { "Rate", "Title", "Amount" };
            Dictionary<string, object> dicParameters = new();
            // @Month is the only parameter in the dictionary passed to the procedure.
            dicParameters.Add("@Month", input.Month);



            var rows = await sqlRunService.GetSPRun(dicParameters, null, "[dbo].[RptStpDashboardTreaterDetails]", columns);
            if (rows != null)
            {
                if (result.Data == null)
                    result.Data = new List<ReportDashboardTreaterDetailsDto>();

                foreach (var item in rows)
                {

                    // Rate uses double.Parse under the current culture, so 0.75 parses only where
                    // the dot is the decimal separator; Title is copied as text, and Amount must
                    // be a whole number for long.Parse.
                    result.Data.Add(new ReportDashboardTreaterDetailsDto
                    {
                        Rate = double.Parse(item[nameof(ReportDashboardTreaterDetailsDto.Rate).ToLower()].ToString()),
                        Title = item[nameof(ReportDashboardTreaterDetailsDto.Title).ToLower()].ToString(),
                        Amount = long.Parse(item[nameof(ReportDashboardTreaterDetailsDto.Amount).ToLower()].ToString()),
                    });

                }
            }

        }
        catch (Exception ex)
        {
            // Resetting Data to null means one bad row yields no rows at all, only the failure
            // message.
            result.Succeeded = false;
            result.Data = null;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }





}
