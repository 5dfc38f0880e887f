/*
 * Runs a form grid's stored procedure, returning untyped rows, and pages and filters them through
 * ToDataSourceResult. The rows are kept in the memory cache. When no form grid matches the id, the
 * handler returns an error response and runs no query.
 */
using System.Data;
using System.Text.Json;
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CleanArchitecture.Domain.Enums;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using Dapper;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sadra.DynamicGrid;

namespace CrmWebApi.Application.Features.Reports.Queries;

public record ReportGetQuery(int formGridId, Dictionary<string, object> objParams, DataSourceRequest requestModel) : IRequest<Response<DataSourceResult>>;

public class ReportGetQueryHandler(
    IMapper mapper,
    ISadraUnitOfWork unitOfWork,
    Func<CacheTech, ICacheService> cacheService)
    : BaseRequestHandler<ReportGetQuery, Response<DataSourceResult>>(mapper)
{
    private readonly ISadraUnitOfWork _unitOfWork = unitOfWork;
    private readonly Func<CacheTech, ICacheService> _cacheService = cacheService;

    #region Implementation
    protected override async Task<Response<DataSourceResult>> HandleRequestAsync(ReportGetQuery input, CancellationToken cancellationToken)
    {
        // Cached rows are keyed by the form grid id and objParams, so the stored procedure runs only on a
        // miss and later calls with the same parameters reuse those rows.
        var results = await _cacheService(CacheTech.Memory).TryGet<List<object>>($"{input.formGridId}-{JsonSerializer.Serialize(input.objParams)}");
        if (results is null)
        {
            //دریافت نام شی گزارس
            var genformGrid = await _unitOfWork.GenFormGrid.GetAll
                .FirstOrDefaultAsync(s => s.PkfFormGrid == input.formGridId, cancellationToken);
            // This uses the message-only Response constructor, so the caller gets an error text
            // instead of data.
            if (genformGrid == null)
                return new Response<DataSourceResult>(string.Format(Resources.Messages.Errors.NotFoundObject, "گزارش"));

            var objParm = new DynamicParameters();
            if (input.objParams != null)
                foreach (var param in input.objParams)
                {
                    // The "@" prefix makes dictionary keys match procedure parameter names; a key
                    // "id" binds to @id.
                    objParm.Add("@" + param.Key, param.Value);
                }

            //اجرای گزارش
            results = await _unitOfWork.ReportDapper.GetListAsync<Object>(
                objParm,
                genformGrid.SpName,
                DatabaseType.Primary,
                CommandType.StoredProcedure
            );

            // Rows are always stored, including an empty list, which is not null and so counts as
            // a hit next time. A null objParams serializes as "null", giving a key such as
            // "5-null".
            await _cacheService(CacheTech.Memory).Set($"{input.formGridId}-{JsonSerializer.Serialize(input.objParams)}", results);
        }
        // Every page request reruns sort, filter and paging over the whole cached row set instead
        // of the database.
        var response = results.AsQueryable().ToDataSourceResult(input.requestModel);
        return new Response<DataSourceResult>(response);
    }

    #endregion Implementation

}
