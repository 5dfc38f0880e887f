/*
 * Returns every web form config as a list of GenWebFormConfigGetDto, with no paging or filtering.
 * The query class carries no parameters and serves only as the message type for MediatR. Its
 * handler projects the unit of work's GetAll query with ProjectTo and runs it with ToListAsync. An
 * empty table yields an empty list, not null.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.GenWebFormConfigs;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.GenWebFormConfig.Queries;

public class GenWebFormConfigGetAllQuery
    : IRequest<Response<List<GenWebFormConfigGetDto>>>
{
}

public class GenWebFormConfigGetAllQueryHandler
    : BaseRequestHandler<GenWebFormConfigGetAllQuery,
        Response<List<GenWebFormConfigGetDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;

    public GenWebFormConfigGetAllQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<List<GenWebFormConfigGetDto>>> HandleRequestAsync(
        GenWebFormConfigGetAllQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<List<GenWebFormConfigGetDto>>();
        var data = _unitOfWork.GenWebFormConfigs.GetAll;
        // ProjectTo turns the AutoMapper configuration into the SQL projection, so only the DTO's
        // mapped columns are read; the cancellationToken is not passed to ToListAsync.
        result.Data = await data.ProjectTo<GenWebFormConfigGetDto>(_mapper.ConfigurationProvider)
            .ToListAsync();
        return result;
    }
}
