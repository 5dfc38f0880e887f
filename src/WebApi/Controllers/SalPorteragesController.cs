/*
 * A single GET that returns porterages as PublicReturnDto rows from a parameterless query sent
 * through Mediator.
 */
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Features.SalPorterages.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalPorteragesController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<PublicReturnDto>>> SalPorterageGet() => await Mediator.Send(new SalPorterageGetQuery());
}
