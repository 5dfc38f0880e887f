/*
 * Exposes read-only kartable queries as HTTP GET endpoints. Each endpoint sends its query through
 * the mediator and returns the handler's Response unchanged.
 */
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Features.ACTKartable.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class ACTKartableController : ApiControllerBase
{
    /// <summary>
    /// This endpoint and GetKartableTreeByOwner take no input; each sends a new, empty query
    /// object.
    /// </summary>
    [HttpGet]
    public async Task<Response<List<GetKartableTreeNodeDto>>> GetKartableTreeByExecutor()
        => await Mediator.Send(new GetKartableTreeByExecutorQuery());

    [HttpGet]
    public async Task<Response<List<GetKartableTreeNodeDto>>> GetKartableTreeByOwner()
        => await Mediator.Send(new GetKartableTreeByOwnerQuery());

    /// <summary>
    /// [FromQuery] binds the query object's properties from the query string before it is sent.
    /// </summary>
    [HttpGet]
    public async Task<Response<List<GetActionsOfProcessLevelDto>>> GetActionsOfProcessLevel([FromQuery] GetActionsOfProcessLevelQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<List<ActivityLevelStatusDto>>> GetAllLevelsAndStatesOfActivity([FromQuery] GetAllLevelsAndStatesOfActivityQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<ActivityStatusDetailDto>> GetLastStateOfActivity([FromQuery] GetLastStateOfActivityQuery request)
        => await Mediator.Send(request);
}
