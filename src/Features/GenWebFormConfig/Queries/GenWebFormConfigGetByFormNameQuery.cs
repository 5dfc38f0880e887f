/*
 * Looks up a single web form config by form name and system id, and returns it as
 * GenWebFormConfigGetAllDto. The request record holds the two filter values. The handler filters
 * the unit of work's GetAll query on both values, projects it with ProjectTo and takes the first
 * match. When nothing matches, Data is left null and no error is raised.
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


public record GenWebFormConfigGetByFormNameQuery: IRequest<Response<GenWebFormConfigGetAllDto>>
{
    public string? formName { get; init; }
    public int fkfSystem { get; init; }
    /// <summary>
    /// The explicit constructor allows positional creation, while the init accessors still allow
    /// object-initializer syntax.
    /// </summary>
    public GenWebFormConfigGetByFormNameQuery(string? formName, int fkfSystem)
    {
        this.formName = formName;
        this.fkfSystem = fkfSystem;
    }

}


public class GenWebFormConfigGetByFormNameQueryHandler
    : BaseRequestHandler<GenWebFormConfigGetByFormNameQuery, Response<GenWebFormConfigGetAllDto>>
{
    private readonly ISadraUnitOfWork _unitOfWork;

    public GenWebFormConfigGetByFormNameQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<GenWebFormConfigGetAllDto>> HandleRequestAsync(
        GenWebFormConfigGetByFormNameQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<GenWebFormConfigGetAllDto>();
        var data = _unitOfWork.GenWebFormConfigs.GetAll;
        // Both conditions must hold, so the same form name under another FkfSystem is not
        // returned. Once the query is projected to a DTO, EF Core ignores Include, so the field
        // configs arrive only through the ProjectTo mapping. With no OrderBy, if several rows
        // match, which one comes first is up to the database.
        result.Data = await data.Include(x=>x.GenWebFormFieldConfigs).Where(x=>x.FormName==input.formName && x.FkfSystem==input.fkfSystem).ProjectTo<GenWebFormConfigGetAllDto>(_mapper.ConfigurationProvider)
            .FirstOrDefaultAsync();
        return result;
    }
}
