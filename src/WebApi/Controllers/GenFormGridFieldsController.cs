/*
 * Adds a grid field from the request and deletes one through the V2 command read from the body.
 * Both return the mediator's boolean response.
 */
using CrmWebApi.Application.Features.GenFormGridFields.Commands.Create;
using CrmWebApi.Application.Features.GenFormGridFields.Commands.Delete;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class GenFormGridFieldsController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<bool>> GenFormGridFieldCreate(GenFormGridFieldCreateCommand command) => await Mediator.Send(command);

    [HttpDelete]
    public async Task<Response<bool>> GenFormGridFieldDeleteV2([FromBody] GenFormGridFieldDeleteV2Command command) => await Mediator.Send(command);
}
