/*
 * Generic grid contract: GetGridData loads rows of T for a report query asynchronously, and
 * Aggregation turns that query plus the rows into a Response-wrapped DataSourceResult.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Features.Reports.Queries;
using Sadra.DynamicGrid;

namespace CrmWebApi.Application.Common.Interfaces.Services.Public;

public interface IDynamicGrid<T>
{
    Response<DataSourceResult> Aggregation(GetReportQuery input, List<T> results);
    Task<List<T>> GetGridData(GetReportQuery input, CancellationToken cancellationToken);
}
