/*
 * Defines a MediatR request that carries a page number and a page size, and its handler that
 * returns one page of GenTypeForm records as GenTypeFormGetAllDto. The handler takes the unit of
 * work's GenTypeForm query and projects it with AutoMapper's ProjectTo, so the mapping becomes
 * part of the database query. It then pages the result with PaginatedListAsync and wraps the page
 * in a Response.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.GenTypeForms;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.GenTypeForms.Queries;

public record GenTypeFormGetAllQuery
    (int pageNumber, int pageSize) : IRequest<Response<PaginatedList<GenTypeFormGetAllDto>>>;

public class GenTypeFormGetAllQueryHandler
    : BaseRequestHandler<GenTypeFormGetAllQuery,
        Response<PaginatedList<GenTypeFormGetAllDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;

    public GenTypeFormGetAllQueryHandler(IMapper mapper,
        ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<PaginatedList<GenTypeFormGetAllDto>>> HandleRequestAsync(
        GenTypeFormGetAllQuery input, CancellationToken cancellationToken)
    {
        // GetAll is read as a property that yields a query, since ProjectTo needs an IQueryable;
        // no data is fetched until PaginatedListAsync is awaited.
        var data = _unitOfWork.GenTypeForm.GetAll;
        return new Response<PaginatedList<GenTypeFormGetAllDto>>(
            await data.ProjectTo<GenTypeFormGetAllDto>(_mapper.ConfigurationProvider).PaginatedListAsync(input.pageNumber, input.pageSize));
    }
}
