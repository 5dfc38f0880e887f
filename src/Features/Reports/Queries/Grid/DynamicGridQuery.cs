/*
 * Loads report rows of type T by running the stored procedure named on a form grid record. It then
 * pages, sorts, groups and aggregates those rows in memory through ToDataSourceResult. Handle
 * calls DataGrid and then AggregateDataGrid. DataGrid checks the memory cache before querying the
 * database. AggregateDataGrid fills in the request's aggregates from the query's own list when the
 * request has none. FilterDataGrid gives a separate sort-and-filter result that Handle does not
 * call.
 */
using System.Data;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CleanArchitecture.Domain.Enums;
using CrmWebApi.Application.Common.Dtos.Reports;
using CrmWebApi.Application.Common.Extensions;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using Dapper;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sadra.DynamicGrid;

namespace CrmWebApi.Application.Features.Reports.Queries.Grid;

public record DynamicGridQuery<T>(int? formGridId, Dictionary<string, object> objParams, DataSourceRequest requestModel, int userId, List<AggregateDto> aggregates, string tabId,bool isCache = true) : IRequest<Response<DataSourceResult>>;

public class DynamicGridQueryHandler<T> :
IRequestHandler<DynamicGridQuery<T>, Response<DataSourceResult>> where T : class
{
    private readonly Func<CacheTech, ICacheService> _cacheService;
    private readonly ISadraUnitOfWork _unitOfWork;

    public DynamicGridQueryHandler(
      ISadraUnitOfWork unitOfWork,
        Func<CacheTech, ICacheService> cacheService)
    {
        _unitOfWork = unitOfWork;
        _cacheService = cacheService;
    }

    public async Task<Response<DataSourceResult>> Handle(DynamicGridQuery<T> input,
            CancellationToken cancellationToken)
    {
       var results= await DataGrid(input, cancellationToken);
       return AggregateDataGrid(input,results);
    }


    public async Task<List<T>> DataGrid(DynamicGridQuery<T> input,
            CancellationToken cancellationToken = default)
    {
        var cache = CacheTech.Memory;
        // The key joins user, form grid and tab, so user 7, grid 3 and tab "a" give "7-3-a"; the
        // parameter values play no part in it.
        var results = await _cacheService(cache).TryGet<List<T>>($"{input.userId}-{input.formGridId}-{input.tabId}");
        if(results is null)
        { 
            
        //دریافت نام شی گزارس
        var genformGrid = await _unitOfWork.GenFormGrid.GetAll
        .FirstOrDefaultAsync(s => s.PkfFormGrid == input.formGridId, cancellationToken);

        // Handle passes this null on to AggregateDataGrid, where the null-conditional call yields
        // a response wrapping a null result.
        if (genformGrid == null)
            return null;

        var objParm = new DynamicParameters();
        if (input.objParams != null)
            foreach (var param in input.objParams)
            {
                // Each key gets an "@" prefix to match the procedure's parameter names, so a key
                // "from" binds to @from.
                objParm.Add("@" + param.Key, param.Value);
            }

        // This throws before any database call when the grid record has no procedure name.
        ArgumentException.ThrowIfNullOrEmpty(genformGrid.SpName);
        results = await _unitOfWork.ReportDapper.GetListAsync<T>(
            objParm,
            genformGrid.SpName,
            DatabaseType.Primary,
            CommandType.StoredProcedure
        );
            // With isCache false the rows are returned but not stored, so the next call with the
            // same key queries the database again.
            if(input.isCache)
            await _cacheService(cache).Set($"{input.userId}-{input.formGridId}-{input.tabId}", results);
        }
        return results;

    }



    /// <summary>
    /// Only the request's sort and filter are applied here, with no paging or grouping; null rows
    /// give null.
    /// </summary>
    public IQueryable<T> FilterDataGrid(DynamicGridQuery<T> input,List<T> results)
    {
        return results?.AsQueryable().ToFilterResult(input.requestModel.Sort,input.requestModel.Filter);
    }

    public Response<DataSourceResult> AggregateDataGrid(DynamicGridQuery<T> input, List<T> results)
    {
        // The query's aggregate list is used only when the request carries none. Each AggType's
        // description attribute supplies the aggregate name. The list is written onto
        // input.requestModel, so the caller's request object keeps it afterwards.
        if (input.requestModel.Aggregate is null && input.aggregates is not null)
        {
                var aggregators = new List<Aggregator>();
            foreach (var item in input.aggregates)
            {
                aggregators.Add(new Aggregator
                    {
                        Field = item.FieldName,
                        Aggregate = item.AggType.GetCustomAttributeDescription()
                    });
            }
            input.requestModel.Aggregate = aggregators;
        }

        // Every group gets the same aggregator list, so group subtotals cover the same fields and
        // functions as the overall totals.
        if (input.requestModel.Aggregate is not null && input.requestModel.Group is not null)
        {
            foreach (var item in input.requestModel.Group)
            {
                item.Aggregates = input.requestModel.Aggregate;
            }
        }
        // Paging, sorting, filtering, grouping and aggregation all run over the full in-memory row
        // list.
        var response = results?.AsQueryable().ToDataSourceResult(input.requestModel);
        return new Response<DataSourceResult>(response);
    }
}
