/*
 * Lists the stores of one accounting year as short DTOs. The record carries only the year, and the
 * handler turns the unit of work's store set into a list through an AutoMapper projection.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.SalStores;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using CleanArchitecture.Application.Features;

namespace CrmWebApi.Application.Features.SalStore.Queries;
public record SalStoreGetShortQuery(int accYear) : IRequest<Response<List<SalStoreGetShortDto>>>;

public class SalStoreGetShortQueryHandler: BaseRequestHandler<SalStoreGetShortQuery, Response<List<SalStoreGetShortDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    public SalStoreGetShortQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<List<SalStoreGetShortDto>>> HandleRequestAsync(SalStoreGetShortQuery input, CancellationToken cancellationToken)
    {
        // The year filter runs inside the query before projection, so only matching stores are
        // mapped. A year with no stores yields an empty list rather than null.
        var result = await _unitOfWork.SalStore.GetAll.Where(x => x.AccYear==input.accYear).ProjectToListAsync<SalStoreGetShortDto>(_mapper.ConfigurationProvider);
        // Wraps the list with the Response constructor that takes the data directly, so an empty
        // list still comes back as a normal result.
        return new Response<List<SalStoreGetShortDto>>(result);
    }
}
