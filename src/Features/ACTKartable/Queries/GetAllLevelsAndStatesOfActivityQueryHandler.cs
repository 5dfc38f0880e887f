/*
 * Answers the activity level-and-state query by passing the activity key straight to a Dapper
 * repository and wrapping the returned list in a response, with no mapping or filtering here.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

public class GetAllLevelsAndStatesOfActivityQueryHandler
    :BaseRequestHandler<GetAllLevelsAndStatesOfActivityQuery,Response<List<ActivityLevelStatusDto>>>
{
    private readonly IActivityLevelStatusDapperRepository _repository;
    public GetAllLevelsAndStatesOfActivityQueryHandler(IMapper mapper, IActivityLevelStatusDapperRepository repository) : base(mapper)
    {
        _repository = repository;
    }

    protected override async Task<Response<List<ActivityLevelStatusDto>>> HandleRequestAsync(GetAllLevelsAndStatesOfActivityQuery input, CancellationToken cancellationToken)
    {
       // The repository's list is passed through into the response without change.
       var result=await _repository.GetAllLevelsAndStatesOfActivity(input.pkfActivity);
        
       return new Response<List<ActivityLevelStatusDto>>(result,true);
       
    }
}
