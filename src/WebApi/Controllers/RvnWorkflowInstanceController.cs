/*
 * One GET endpoint: the by-id query binds from the query string, and the handler's
 * Response<WorkflowInstanceDto> is returned as it is.
 */
using CrmWebApi.Application.Dtos.WorkflowInstance;
using CrmWebApi.Application.Features.RvnWorkflowInstance.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class RvnWorkflowInstanceController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<WorkflowInstanceDto>> GetWorkflowInstanceById([FromQuery] GetWorkflowInstanceByIdQuery query)
        => await Mediator.Send(query);
}
