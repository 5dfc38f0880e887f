/*
 * One GET that binds the task form query from the query string and returns the handler's
 * TaskFormDto list.
 */
using CrmWebApi.Application.Common.Dtos.TaskForms;
using CrmWebApi.Application.Features.TaskForms.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class TaskFormsController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<TaskFormDto>>> TaskForm([FromQuery] TaskFormQuery query) => await Mediator.Send(query);
}
