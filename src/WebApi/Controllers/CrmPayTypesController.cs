/*
 * Returns all payment types. The action takes no input and sends a newly built query to the
 * mediator.
 */
using CrmWebApi.Application.Features.CrmPayTypes.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CrmPayTypesController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<CrmPayTypeListDto>>> GetCrmPayTypes()
        => await Mediator.Send(new GetCrmPayTypesQuery());
}
