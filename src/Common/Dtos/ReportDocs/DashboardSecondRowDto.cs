/*
 * Pairs a ReportDashboardContactConvertDto list with a ReportDashboardSaleInYearDto list, each in
 * a nullable Response wrapper, so either can be absent.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs;

using CleanArchitecture.Application.Common.Models;
using System.Collections.Generic;

public class DashboardSecondRowDto
{
    public Response<List<ReportDashboardContactConvertDto>>? DashboardContactConvertResponse { get; set; }
    public Response<List<ReportDashboardSaleInYearDto>>? DashboardSaleInYearResponse { get; set; }
}
