/*
 * Sets final amounts on goods-request details, either across a request or for one row. Both
 * commands come from the body and are stamped with the caller's contact id as editor.
 */
using CrmWebApi.Application.Features.CrmRequestGoodDetails.Commands;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CrmRequestGoodDetailsController : ApiControllerBase
{
    [HttpPut]
    public async Task<Response<bool>> SetAmountFinal([FromBody] SetAmountFinalCommand command)
    {
        command.SetFkfContactEditor(ContactId);
        return await Mediator.Send(command);
    }

    [HttpPut]
    public async Task<Response<bool>> SetAmountFinalOneRow([FromBody] SetAmountFinalOneRowCommand command)
    {
        command.SetFkfContactEditor(ContactId);
        return await Mediator.Send(command);
    }
}
