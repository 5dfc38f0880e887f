/*
 * Reads a seller list through the Dapper repository using caller-supplied parameters and the name
 * casstpPortionAllExport. When rows come back, it asks ITashimService for the remaining figures of
 * the first row's treater and copies tashkis and mandeh onto that first row only.
 */
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Domain.Enums;
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Dtos.Tashims;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Common.Interfaces.Services.Tashims;
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using CleanArchitecture.Application.Features;

namespace CrmWebApi.Application.Features.Tashims.Queries;
/// <summary>
/// Every objParams entry becomes one Dapper parameter. The handler does not read TypeId.
/// </summary>
public record TashimGetQuery(Dictionary<string, object> objParams,int TypeId): IRequest<Response<List<TashimSellerDto>>>;

public class TashimGetQueryHandler : BaseRequestHandler<TashimGetQuery, Response<List<TashimSellerDto>>>
{
    private readonly ITashimDapperRepository _tashimDapperRepository;
    private readonly ITashimService _tashimService;
    public TashimGetQueryHandler(ITashimDapperRepository tashimDapperRepository, ITashimService tashimService)
    {
        _tashimDapperRepository = tashimDapperRepository;
        _tashimService = tashimService;
    }
    protected override async Task<Response<List<TashimSellerDto>>> HandleRequestAsync(TashimGetQuery input, CancellationToken cancellationToken)
    {
        var parameters = new DynamicParameters();
        // A null dictionary just means the query runs with no parameters.
        if (input.objParams != null)
        {
            foreach (var param in input.objParams)
            {
                // Keys are normalized to carry the @ prefix. For example, "FkfTreater" is added as
                // "@FkfTreater", while "@Id" is added unchanged.
                if (param.Key.StartsWith("@"))
                    parameters.Add(param.Key ?? "", param.Value);
                else
                    parameters.Add("@" + param.Key, param.Value);
            }
        }
        var result = await _tashimDapperRepository.GetListAsync<TashimSellerDto>(parameters, "casstpPortionAllExport");
        // An empty result skips the service call entirely. Otherwise only the first row's
        // FkfTreater is used, and it is passed with the fixed string "9999/99/99".
        if (result.Count>0)
        {
    
            var treaterMande = _tashimService.GetTreaterRemainded(result.First().FkfTreater,"9999/99/99");

                        if (result.Count > 0)
            {
                // The remaining values go onto the first row only, and every other row keeps
                // whatever the repository returned.
                result[0].tashkis = treaterMande.tashkis;
                result[0].mandeh = treaterMande.mandeh;
            
            }
        }

        return new Response<List<TashimSellerDto>>(result);
    }
}
