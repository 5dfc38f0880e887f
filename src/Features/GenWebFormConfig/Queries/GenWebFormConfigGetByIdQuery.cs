/*
 * Fetches one web form config by its key, PkfWebFormConfig, and returns it as
 * GenWebFormConfigGetAllDto. The handler follows the same steps as the lookup by form name: filter
 * the GetAll query, project with ProjectTo, then take the first row. An unknown id leaves Data
 * null instead of throwing, so callers must check for null themselves.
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


public record GenWebFormConfigGetByIdQuery:IRequest<Response<GenWebFormConfigGetAllDto>>
{
    public int id { get; init; }
    public GenWebFormConfigGetByIdQuery(int id)
    {
        this.id = id;
    }
}


public class GenWebFormConfigGetByIdQueryHandler
    : BaseRequestHandler<GenWebFormConfigGetByIdQuery, Response<GenWebFormConfigGetAllDto>>
{
    private readonly ISadraUnitOfWork _unitOfWork;

    public GenWebFormConfigGetByIdQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<GenWebFormConfigGetAllDto>> HandleRequestAsync(GenWebFormConfigGetByIdQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<GenWebFormConfigGetAllDto>();
        var data = _unitOfWork.GenWebFormConfigs.GetAll;
        // The key is filtered in the query rather than loaded with FindByIdAsync, so that the
        // projection runs in the database; because the key is unique, FirstOrDefaultAsync yields
        // at most one row. Include has no effect once the query is projected.
        result.Data = await data.Include(x=>x.GenWebFormFieldConfigs).Where(x=>x.PkfWebFormConfig==input.id).ProjectTo<GenWebFormConfigGetAllDto>(_mapper.ConfigurationProvider)
            .FirstOrDefaultAsync();
        return result;
    }
}
