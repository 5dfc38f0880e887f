/*
 * Task form type endpoints, each sending its command or query through Mediator. Create and update
 * return the resulting TaskFormTypeDto. Delete returns a bool and reads its command from the body.
 */
using CrmWebApi.Application.Common.Dtos.TaskFormTypes;
using CrmWebApi.Application.Features.TaskFormTypes.Commands.Create;
using CrmWebApi.Application.Features.TaskFormTypes.Commands.Delete;
using CrmWebApi.Application.Features.TaskFormTypes.Commands.Update;
using CrmWebApi.Application.Features.TaskFormTypes.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class TaskFormTypesController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<TaskFormTypeDto>> TaskFormTypeCreate(TaskFormTypeCreateCommand command) => await Mediator.Send(command);

    [HttpPut]
    public async Task<Response<TaskFormTypeDto>> TaskFormTypeUpdate(TaskFormTypeUpdateCommand command) => await Mediator.Send(command);

    [HttpDelete]
    public async Task<Response<bool>> TaskFormTypeDelete([FromBody] TaskFormTypeDeleteCommand command) => await Mediator.Send(command);

    /// <summary>
    /// The list query is created here with no filter, so the handler alone decides what comes back.
    /// </summary>
    [HttpGet]
    public async Task<Response<List<TaskFormTypeDto>>> TaskFormTypeGetAll() => await Mediator.Send(new TaskFormTypeGetAllQuery());
}
