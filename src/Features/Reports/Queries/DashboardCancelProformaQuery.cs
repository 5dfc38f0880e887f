/*
 * Serves cancelled-proforma dashboard figures for a month compared with an earlier month. The
 * query record carries the two month strings. The handler checks that both are present, runs the
 * RptStpDashboardCancelProforma stored procedure through the SQL run service with them as
 * parameters, and turns each returned row into a Rate and Total pair. Failures come back inside
 * the Response instead of being thrown: missing input sets a message code, and any exception sets
 * the exception's message, with Succeeded false and Data null in both cases.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Extensions;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using CleanArchitecture.Application.Features;

using CrmWebApi.Application.Common.Dtos.ReportDocs;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;

namespace CrmWebApi.Application.Features.Reports.Queries
{
    public record DashboardCancelProformaQuery : IRequest<Response<List<ReportDashboardContactConvertDto>>>
    {
        public string? Month { get; set; }
        public string? MonthOld { get; set; }
    }

    public class DashboardCancelProformaQueryHandler : BaseRequestHandler<DashboardCancelProformaQuery, Response<List<ReportDashboardContactConvertDto>>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly ISqlRunService sqlRunService;

        public DashboardCancelProformaQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork, ISqlRunService sqlrunservice) : base(mapper)
        {
            _unitOfWork = unitOfWork;
            this.sqlRunService = sqlrunservice;
        }

        protected override async Task<Response<List<ReportDashboardContactConvertDto>>> HandleRequestAsync(DashboardCancelProformaQuery input, CancellationToken cancellationToken)
        {
            var result = new Response<List<ReportDashboardContactConvertDto>>();


            try
            {

                // Month is checked first, so when both values are missing only MonthIsRequired is
                // reported.
                if (string.IsNullOrEmpty(input.Month))
                {
                    result.Succeeded = false;
                    result.Data = null;
                    result.Messages = "MonthIsRequired";
                    result.ErrorList = null;
                    return result;
                }

                if (string.IsNullOrEmpty(input.MonthOld))
                {
                    result.Succeeded = false;
                    result.Data = null;
                    result.Messages = "MonthOldIsRequired";
                    result.ErrorList = null;
                    return result;
                }

                // These are the column names requested from the service; rows are then read back
                // by the lowercased names rate and total.
                var columns = new List<string>();
                columns.Add("Rate");
                columns.Add("Total");
                var dicParameters = new Dictionary<string, object>();
                dicParameters.Add("@Month", input.Month);
                dicParameters.Add("@MonthOld", input.MonthOld);

                var rows = await sqlRunService.GetSPRun(dicParameters, null, "[dbo].[RptStpDashboardCancelProforma]", columns);

                // When the service returns null, no list is created and Data stays as the new
                // Response held it.
                if (rows != null)
                {
                    if (result.Data == null)
                        result.Data = new List<ReportDashboardContactConvertDto>();


                    foreach (var item in rows)
                    {
                        // Rate is parsed as a double and then truncated toward zero, so 12.7
                        // becomes 12. A value that fails to parse jumps to the catch, which
                        // discards any rows already added.
                        result.Data.Add(new ReportDashboardContactConvertDto()
                        {
                            Rate = (int)double.Parse(item["Rate".ToLower()].ToString()),
                            Total = long.Parse(item["Total".ToLower()].ToString())
                        });
                    }


                }
            }
            catch (Exception ex)
            {
                result.Succeeded = false;
                result.Data = null;
                result.Messages = ex.Message;
                result.ErrorList = null;
            }

            return result;
        }
    }
}
