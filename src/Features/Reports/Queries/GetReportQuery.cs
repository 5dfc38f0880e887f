/*
 * Requests a report for one form grid, carrying named parameters, a DataSourceRequest, a user id
 * and aggregates, and is answered with a wrapped DataSourceResult.
 */
using CleanArchitecture.Application.Common.Models;
using MediatR;
using Sadra.DynamicGrid;
using CrmWebApi.Application.Common.Dtos.Reports;

namespace CrmWebApi.Application.Features.Reports.Queries
{
    public record GetReportQuery(int formGridId, Dictionary<string, object> objParams, DataSourceRequest requestModel, int userId, List<AggregateDto> Aggregates) : IRequest<Response<DataSourceResult>>
    {
    }
}
