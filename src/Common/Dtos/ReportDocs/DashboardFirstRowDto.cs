/*
 * Bundles four dashboard lists, each in its own Response wrapper. Every property is nullable, so
 * one result can be missing while the other three are still filled.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs;

using CleanArchitecture.Application.Common.Models;
using System.Collections.Generic;

public class DashboardFirstRowDto
{
    public Response<List<ReportDashboardContactConvertDto>>? DashboardContactConvertResponse { get; set; }
    public Response<List<ReportDashboardSaleInMonthDto>>? DashboardSaleInMonthResponse { get; set; }
    public Response<List<ReportDashboardTreaterAllDto>>? DashboardTreaterAllResponse { get; set; }
    public Response<List<ReportDashboardContactAllDto>>? DashboardContactAllResponse { get; set; }
}
