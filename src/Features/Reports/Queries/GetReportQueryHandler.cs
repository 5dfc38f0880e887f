/*
 * Handle runs GetGridData, then Aggregation. Rows come from the memory cache when present;
 * otherwise they come from the grid's stored procedure through Dapper and are cached after that
 * call. Aggregation completes the aggregate settings before ToDataSourceResult applies the request
 * model.
 */
using System.Data;
using System.Text.Json;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Domain.Enums;
using CrmWebApi.Application.Common.Extensions;
using CrmWebApi.Application.Common.Interfaces.Services.Public;
using Dapper;
using Sadra.DynamicGrid;

namespace CrmWebApi.Application.Features.Reports.Queries;

/// <summary>
/// The grid of a form grid row as DynamicGridQuery makes it, over the procedure's own columns: the rows are cached
/// for the user, the grid and the parameters, then filtered, sorted, paged, grouped and summed as requestModel asks.
/// </summary>
public class GetReportQueryHandler(ISadraUnitOfWork unitOfWork, Func<CacheTech, ICacheService> cacheService)
    : IRequestHandler<GetReportQuery, Response<DataSourceResult>>, IDynamicGrid<object>
{
    public async Task<Response<DataSourceResult>> Handle(GetReportQuery input, CancellationToken cancellationToken)
        => Aggregation(input, await GetGridData(input, cancellationToken));

    public async Task<List<object>> GetGridData(GetReportQuery input, CancellationToken cancellationToken)
    {
        // For user 7 and grid 3 the key is 7-3- followed by the JSON text of the parameters, so a
        // change in any of the three misses the cache.
        var key = $"{input.userId}-{input.formGridId}-{JsonSerializer.Serialize(input.objParams)}";
        var results = await cacheService(CacheTech.Memory).TryGet<List<object>>(key);
        if (results is null)
        {
            var genformGrid = await unitOfWork.GenFormGrid.GetAll
                .FirstOrDefaultAsync(s => s.PkfFormGrid == input.formGridId, cancellationToken);
            // An unknown grid returns null without caching; Aggregation then sends a response with
            // null data.
            if (genformGrid == null)
                return null;

            var objParm = new DynamicParameters();
            // Each key gets an @ prefix to name a procedure parameter; a null objParams adds none.
            foreach (var param in input.objParams ?? [])
                objParm.Add("@" + param.Key, param.Value);

            ArgumentException.ThrowIfNullOrEmpty(genformGrid.SpName);
            results = await unitOfWork.ReportDapper.GetListAsync<object>(objParm, genformGrid.SpName,
                DatabaseType.Primary, CommandType.StoredProcedure);
            // Only a procedure result is cached, and only after the call returns; a thrown error
            // caches nothing.
            await cacheService(CacheTech.Memory).Set(key, results);
        }
        return results;
    }

    public Response<DataSourceResult> Aggregation(GetReportQuery input, List<object> results)
    {
        // Aggregates is used only when requestModel has no Aggregate of its own. Each AggType's
        // description attribute supplies the aggregate name.
        if (input.requestModel.Aggregate is null && input.Aggregates is not null)
            input.requestModel.Aggregate = input.Aggregates.Select(item => new Aggregator
            {
                Field = item.FieldName,
                Aggregate = item.AggType.GetCustomAttributeDescription()
            }).ToList();

        // Every group gets the same aggregate list, so each group totals the same fields.
        if (input.requestModel.Aggregate is not null && input.requestModel.Group is not null)
            foreach (var item in input.requestModel.Group)
                item.Aggregates = input.requestModel.Aggregate;

        return new Response<DataSourceResult>(results?.AsQueryable().ToDataSourceResult(input.requestModel));
    }
}
