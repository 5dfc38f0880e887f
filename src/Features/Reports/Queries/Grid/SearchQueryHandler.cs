/*
 * Runs a configurable report grid. The handler looks up a GenFormGrid row by id, turns the
 * caller's parameter dictionary into Dapper parameters, and calls the stored procedure named by
 * that row through ReportDapper, reading the rows as T. Results go through the memory cache under
 * a key built from the user, grid and tab ids, and are written there only when isCache is true.
 */
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Domain.Enums;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using System.Linq.Expressions;
using Dapper;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.Reports.Queries.Grid;

/// <summary>
/// T is the row type the procedure's result set is read into; the handler requires it to be a
/// class.
/// </summary>
public record SearchQuery<T> : IRequest<Response<List<T>>>
{
    public int formGridId { get; init; }
    public Dictionary<string, object>? objParams { get; init; }
    public int userId { get; init; }
    public string tabId { get; init; }
    public bool isCache { get; init; }

    public SearchQuery(int formGridId, Dictionary<string, object>? objParams, int userId, string tabId,  bool isCache = false)
    {
        this.formGridId = formGridId;
        this.objParams = objParams;
        this.userId = userId;
        this.tabId = tabId;
        this.isCache = isCache;
    }
}

public class SearchQueryHandler<T> : IRequestHandler<SearchQuery<T>, Response<List<T>>> where T : class
{
    private readonly ISadraUnitOfWork _unitOfWork;
    /// <summary>
    /// Factory that returns a cache implementation for a CacheTech value; this handler only asks
    /// for Memory.
    /// </summary>
    private readonly Func<CacheTech, ICacheService> _cacheService;

    public SearchQueryHandler(ISadraUnitOfWork unitOfWork, Func<CacheTech, ICacheService> cacheService)
    {
        _unitOfWork = unitOfWork;
        _cacheService = cacheService;
    }


    public async Task<Response<List<T>>> Handle(SearchQuery<T> input, CancellationToken cancellationToken)
    {
        var results = await this.SearchGridData(input, cancellationToken);

        return new Response<List<T>>(results);
    }

    public async Task<List<T>> SearchGridData(SearchQuery<T> input, CancellationToken cancellationToken)
    {
        var cache=CacheTech.Memory;

        await _cacheService(cache).Remove($"{input.userId}-{input.formGridId}-{input.tabId}");

        // With userId 7, formGridId 12 and tabId "a" the key is "7-12-a", so each user, grid and
        // tab combination has its own entry.
        var results = await _cacheService(cache).TryGet<List<T>>($"{input.userId}-{input.formGridId}-{input.tabId}");

        if (results == null)
        {
            var genformGrid =await _unitOfWork.GenFormGrid.GetAll.FirstOrDefaultAsync(s => s.PkfFormGrid == input.formGridId,cancellationToken);

            // An unknown grid id returns null, which Handle wraps in the Response unchanged.
            if (genformGrid == null) return null;

            DynamicParameters objParm = new DynamicParameters();

            if (input.objParams != null)
            {
                foreach(var param in input.objParams)
                {
                    // Each key gets an @ prefix to form the parameter name. For example, key
                    // FromDate becomes @FromDate, so keys must match the procedure's parameters
                    // without the @.
                    objParm.Add("@" + param.Key, param.Value);
                }
            }

            results = await _unitOfWork.ReportDapper.GetListAsync<T>(objParm,  genformGrid.SpName);

            // When isCache is false, fresh results are returned without being stored.
            if (input.isCache)
                await _cacheService(cache).Set($"{input.userId}-{input.formGridId}-{input.tabId}", results);

        }
        return results;
    }
}
