/*
 * Returns report rows as ExpandoObject lists for a form, picking one of that form's grid
 * definitions. It prefers the definition owned by the requesting user and otherwise takes the
 * first one. The procedure's parameters come from objParams. Rows are looked up by a key made of
 * user, form and serialized parameters. The lookup reads the Memory cache, while a fresh result is
 * written through the Hybrid cache.
 */
using System.Data;
using System.Dynamic;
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

namespace CrmWebApi.Application.Features.Reports.Queries.Stimulsoft;

public record GetStimulsoftReportQuery(int formId, Dictionary<string, object> objParams, int userId) : IRequest<Response<List<ExpandoObject>>>;

public class PublicGetStimulsoftReportQueryHandler(
    IMapper mapper,
    ISadraUnitOfWork unitOfWork,
    Func<CacheTech, ICacheService> cacheService)
    : BaseRequestHandler<GetStimulsoftReportQuery, Response<List<ExpandoObject>>>(mapper)
{
    private readonly ISadraUnitOfWork _unitOfWork = unitOfWork;
    private readonly Func<CacheTech, ICacheService> _cacheService = cacheService;

    #region Implementation
    protected override async Task<Response<List<ExpandoObject>>> HandleRequestAsync(GetStimulsoftReportQuery input, CancellationToken cancellationToken)
    {
        // ExpandoObject lets each row carry whatever columns the procedure returns, with no fixed
        // row type.
        var results = await GetGridData<ExpandoObject>(input, cancellationToken);
        return new Response<List<ExpandoObject>>(results);
    }


    /// <summary>
    /// T can be any reference type; HandleRequestAsync always asks for ExpandoObject.
    /// </summary>
    public async Task<List<T>> GetGridData<T>(GetStimulsoftReportQuery input,
        CancellationToken cancellationToken) where T : class
    {
        // The key holds user, form and objParams, e.g. user 7, form 12 and {"a":1} give
        // stimulsoft-7-12-{"a":1}.
        var results = await _cacheService(CacheTech.Memory).TryGet<List<T>>($"stimulsoft-{input.userId}-{input.formId}-{JsonSerializer.Serialize(input.objParams)}");
        if (results is null)
        {


            //دریافت نام شی گزارس
            var genformGridList = await _unitOfWork.GenFormGrid.GetAll
            .AsNoTracking()
            .Where(s => s.FkfForm == input.formId)
            .ToListAsync();

            if (genformGridList == null)
                return null;

            // A grid saved by this user wins. The fallback takes the first grid in whatever order
            // the query returns, since no ordering is applied.
            var customGrid = genformGridList.Where(s => s.UserId == input.userId)
                    .FirstOrDefault();
            if (customGrid == null)
                customGrid = genformGridList.FirstOrDefault();
            // Null here means the form has no grid definitions at all; the handler then wraps null
            // in its response.
            if (customGrid == null)
                return null;

            var objParm = new DynamicParameters();
            if (input.objParams != null)
                foreach (var param in input.objParams)
                {
                    // Each key is prefixed with "@" to bind to the procedure parameter of the same
                    // name.
                    objParm.Add("@" + param.Key, param.Value);
                }

            //اجرای گزارش
            results = await _unitOfWork.ReportDapper.GetListAsync<T>(
                objParm,
                customGrid.SpName,
                DatabaseType.Primary,
                CommandType.StoredProcedure
            );

            // The key matches the one read above, but it is written through the Hybrid cache
            // rather than the Memory cache used for the lookup.
            await _cacheService(CacheTech.Hybrid).Set($"stimulsoft-{input.userId}-{input.formId}-{JsonSerializer.Serialize(input.objParams)}", results);
        }
        return results;

    }

    #endregion Implementation

}
