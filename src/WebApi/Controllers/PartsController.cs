/*
 * Returns the list of parts as PublicReturnDto items. The action takes no input and sends a newly
 * built query.
 */
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Features.Parts.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class PartsController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<PublicReturnDto>>> PartGet() => await Mediator.Send(new PartGetQuery());
}
