/*
 * Answers the process-level action query by reading action rows through the unit of work and
 * projecting each to a DTO of key, order and title. The rows are filtered to the requested process
 * and level and ordered with the highest order value first, and the list is returned wrapped in a
 * response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Common.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

public class GetActionsOfProcessLevelQueryHandler: BaseRequestHandler<GetActionsOfProcessLevelQuery,Response<List<GetActionsOfProcessLevelDto>>> 
{

    private readonly ISylerioUnitOfWork _unitOfWork;
    public GetActionsOfProcessLevelQueryHandler(IMapper mapper , ISylerioUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<List<GetActionsOfProcessLevelDto>>> HandleRequestAsync(GetActionsOfProcessLevelQuery input, CancellationToken cancellationToken)
    {
        
    var data = await _unitOfWork.ACTProcessLevelAction.GetAll
        .Where(x=>(x.FkfProcess == input.fkfProcess && x.FkfLevel == input.fkfLevel) || x.PkfLevelAction == 1) 
        .OrderByDescending(x => x.FldOrder)
        .Select(x => new GetActionsOfProcessLevelDto
        (
        x.PkfLevelAction, x.FldOrder, x.ActionTitle
        ))
        .ToListAsync();


        
    return new Response<List<GetActionsOfProcessLevelDto>>( data,true);
    }
}
