/*
 * Query record naming a process and a level whose available actions are to be listed.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.ACTKartable;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

public  record GetActionsOfProcessLevelQuery(int fkfProcess, int fkfLevel) : IRequest<Response<List<GetActionsOfProcessLevelDto>>>
{

}
