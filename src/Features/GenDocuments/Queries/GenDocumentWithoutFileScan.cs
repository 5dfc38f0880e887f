/*
 * Returns the documents whose UId matches a given Guid as a list of GenDocumentGetDto. The query
 * record carries the Guid, and the handler filters the document set on it and projects the rows
 * through the AutoMapper configuration. The result is wrapped in a Response.
 */
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.GenDocuments.Queries;

/// <summary>
/// The Guid is matched against each document's UId, and every matching row is returned, not just
/// one.
/// </summary>
public record GenDocumentGetByUIdQuery(Guid UId) : IRequest<Response<List<GenDocumentGetDto>>>;

public class GenDocumentGetQueryHandler(AutoMapper.IMapper mapper,
    IDocumentUnitOfWork unitOfWork) : CleanArchitecture.Application.Features.BaseRequestHandler<GenDocumentGetByUIdQuery, Response<List<GenDocumentGetDto>>>(mapper)
{
    private readonly IDocumentUnitOfWork _unitOfWork = unitOfWork;
    protected override async Task<Response<List<GenDocumentGetDto>>> HandleRequestAsync(
    GenDocumentGetByUIdQuery input, CancellationToken cancellationToken)
    {
        // The filter and the DTO projection are applied to the query itself, so only mapped
        // columns are read. An unknown UId gives an empty list, not an error.
        var result = await _unitOfWork.GenDocuments.GetAll
            .Where(x => x.UId == input.UId)
            .ProjectToListAsync<GenDocumentGetDto>(_mapper.ConfigurationProvider);

        return new Response<List<GenDocumentGetDto>>(result);

    }
}


/// <summary>
/// Has the same Guid parameter and list result type as GenDocumentGetByUIdQuery.
/// </summary>
public record GenDocumentWithoutFileScanGetByUIdQuery(Guid UId) : IRequest<Response<List<GenDocumentGetDto>>>;
