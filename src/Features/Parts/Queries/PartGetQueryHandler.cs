/*
 * Returns every Part as a list of PublicReturnDto. The rows are projected using the mapper's
 * configuration provider and wrapped in a Response.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.Parts.Queries;

/// <summary>
/// Takes no parameters, so there is no filter or paging and the whole Parts set is returned.
/// </summary>
public record PartGetQuery : IRequest<Response<List<PublicReturnDto>>>;

public class PartGetQueryHandler : BaseRequestHandler<PartGetQuery, Response<List<PublicReturnDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;


    public PartGetQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }


    protected override async Task<Response<List<PublicReturnDto>>> HandleRequestAsync(PartGetQuery input, CancellationToken cancellationToken)
    {
        // There is no try/catch, so a query failure propagates to the caller rather than becoming
        // a failed Response.
        var result = await _unitOfWork.Parts.GetAll.ProjectToListAsync<PublicReturnDto>(_mapper.ConfigurationProvider);
        return new Response<List<PublicReturnDto>>(result);
    }
}
