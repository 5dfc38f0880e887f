/*
 * A single POST that sends the treater create command through Mediator and returns its int.
 */
using CrmWebApi.Application.Features.Treater.Commands.Create;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class TreaterController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> TreaterCreate(TreaterCreateCommand command) => await Mediator.Send(command);
}
