/*
 * Serves the contact-prefix lookup list by reading every GenTitles row, projecting each into a
 * PublicReturnDto through the mapper's configuration, and returning the list in a Response.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Security.Cryptography;

namespace CrmWebApi.Application.Features.PayTblBaseInfos.Queries;

/// <summary>
/// Parameterless query; all GenTitles rows come back, with no active flag or type filter.
/// </summary>
public record ContactPrefixeQuery : IRequest<Response<List<PublicReturnDto>>>;

public class ContactPrefixeQueryHandler : BaseRequestHandler<ContactPrefixeQuery, Response<List<PublicReturnDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;


    public ContactPrefixeQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }


    protected override async Task<Response<List<PublicReturnDto>>> HandleRequestAsync(ContactPrefixeQuery input, CancellationToken cancellationToken)
    {
        // Unlike the order commands, errors are not caught here and propagate to the caller.
        var result = await _unitOfWork.GenTitles.GetAll.ProjectToListAsync<PublicReturnDto>(_mapper.ConfigurationProvider);
        return new Response<List<PublicReturnDto>>(result);
    }
}
