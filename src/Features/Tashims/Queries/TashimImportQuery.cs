/*
 * Builds the portion list to import for a contract. The handler loads the contract, requires it to
 * have a treater, fetches that treater's portions and keeps only those the caller listed in
 * Imports. A missing contract or a missing treater returns an error Response with null data.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Tashims;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces.Services.Tashims;
using MediatR;
using Resources.Messages;
using CrmWebApi.Application.Common.Interfaces;

namespace CrmWebApi.Application.Features.Tashims.Queries;
public record TashimImportQuery(TashimImportInput input): IRequest<Response<List<PortionDataDto>>>; 

public class TashimImportQueryHandler : BaseRequestHandler<TashimImportQuery, Response<List<PortionDataDto>>>
{
    
    private readonly ISaleService _saleService;
    public TashimImportQueryHandler(ISaleService saleService) 
    { 
        _saleService = saleService; 
    }

    protected override async Task<Response<List<PortionDataDto>>> HandleRequestAsync(TashimImportQuery input, CancellationToken cancellationToken)
    {
        var contract = _saleService.GetContractById(input.input.PkfContract);
        if (contract == null)
            return new Response<List<PortionDataDto>>(null, new List<string> { string.Format(Messages.Errors.NotFoundObject, "فاکتور") });
        // A treater of null or 0 is rejected here, so the int cast below always gets a real
        // treater id.
        if (contract.FkfTreater == null || contract.FkfTreater == 0)
            return new Response<List<PortionDataDto>>(null, new List<string> { string.Format(Messages.Errors.NotCorrect, "مشتری در فاکتور") });

        // AllImport is passed straight to the service, which decides how it shapes the list.
        var result = await _saleService.getListPortionAllImport((int)contract.FkfTreater, input.input.AllImport);
        // A row is kept when at least one entry in Imports has the same Pkf and FkfType. For
        // example, with imports {(5,1)}, a row (5,1) stays and a row (5,2) is dropped.
        result = result.Where(r => input.input.Imports.Where(t => t.Pkf == r.Pkf && t.FkfType == r.FkfType).Count() > 0).ToList();
        return new Response<List<PortionDataDto>>(result);
    }

}

/// <summary>
/// Carries the contract key, the AllImport flag and the portion entries the caller selected, which
/// act as the filter on the service's list.
/// </summary>
public class TashimImportInput
{
    public List<PortionDataDto> Imports { get; set; }
    public int PkfContract { get; set; }
    public bool AllImport { get; set; }
}
