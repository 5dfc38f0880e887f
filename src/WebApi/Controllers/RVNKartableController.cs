/*
 * Kartable endpoints: two GETs return node trees, one by executor and one by owner, from
 * parameterless queries, and a third sends the bound history query. Each result is whatever
 * Mediator's handler returns.
 */
using CrmWebApi.Application.Common.Dtos.RvnKartable;
using CrmWebApi.Application.Features.RvnKartable.Queries;
using CrmWebApi.Application.Features.RVNKartable.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class RVNKartableController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<RvnGetKartableTreeNodeDto>>> GetKartableTreeByExecutor()
        => await Mediator.Send(new GetKartableTreeByExecutorQuery());

    [HttpGet]
    public async Task<Response<List<RvnGetKartableTreeNodeDto>>> GetKartableTreeByOwner()
        => await Mediator.Send(new GetKartableTreeByOwnerQuery());

    /// <summary>
    /// Returns the history DTO itself, not wrapped in a Response like the two tree endpoints.
    /// </summary>
    [HttpGet]
    public async Task<RVNGetKartableWorkflowInstanceHistoryDto> GetKartableWorkflowInstanceHistory([FromQuery] GetKartableWorkflowInstanceHistoryQuery query)
        => await Mediator.Send(query);
}
