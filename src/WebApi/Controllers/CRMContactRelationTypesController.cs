/*
 * Updates a contact relation type. The command is bound from the request body and sent unchanged,
 * with no caller id added.
 */
using CrmWebApi.Application.Features.CRMContactRelationTypes.Commands;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMContactRelationTypesController : ApiControllerBase
{
    [HttpPut]
    public async Task<Response<int>> CRMContactRelationTypeUpdate(CRMContactRelationTypeUpdateCommand command)
        => await Mediator.Send(command);
}
