/*
 * Returns stock numbering rows for one store, with proforma data, read through a Dapper
 * repository. The handler rejects a request without a valid store id, passes the request's values
 * to the repository and sorts the rows by good name before wrapping them in a Response.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.SalStoreHouse;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Repository;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Enums;
using MediatR;
using CleanArchitecture.Application.Features;
using Resources.Messages;

namespace CrmWebApi.Application.Features.SalStoreHouse.Queries;
public record GetStockStoreHouseNumberingWithProformaQuery(GetStockRequestDto requestDto) : IRequest<Response<List<GetStockStoreHouseNumberingWithProformaDto>>>;

public class GetStockStoreHouseNumberingWithProformaHandler : BaseRequestHandler<GetStockStoreHouseNumberingWithProformaQuery, Response<List<GetStockStoreHouseNumberingWithProformaDto>>>
{

    private readonly IStockStoreHouseNumberingDapperRepository _repository;
    public GetStockStoreHouseNumberingWithProformaHandler(IMapper mapper, IStockStoreHouseNumberingDapperRepository repository
        ) : base(mapper)
    {
        _repository = repository;
    }

    protected override async Task<Response<List<GetStockStoreHouseNumberingWithProformaDto>>> HandleRequestAsync(GetStockStoreHouseNumberingWithProformaQuery input, CancellationToken cancellationToken)
    {
        // A store id of zero or below stops the request before any repository call. The response
        // then carries null data and the IsRequired message formatted with the store label.
        if (input.requestDto.FkfStore<=0)
            return new Response<List<GetStockStoreHouseNumberingWithProformaDto>>(null, new List<string> { string.Format(Messages.Errors.IsRequired, "شناسه انبار") });
        // The repository receives the request's string form, the store id, the accounting year and
        // a fixed true flag, in that order.
        var result = await _repository.GetStockStoreHouseNumberingWithProforma(input.requestDto.ToString(),input.requestDto.FkfStore,input.requestDto.AccYear.Value, true);
      
        // Rows are ordered by GoodName descending, so names later in sort order come first, and
        // the list is wrapped with the success flag set to true.
        return new Response<List<GetStockStoreHouseNumberingWithProformaDto>>(result.OrderByDescending(x=>x.GoodName).ToList(),true);
    }

}
