/*
 * A single GET sending the parameterless SalGroupGood2GetQuery through Mediator and returning the
 * list its handler builds.
 */
using CrmWebApi.Application.Common.Dtos.SalGroupGoods2;
using CrmWebApi.Application.Features.SalGroupGoods2.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalGroupGoods2Controller : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<SalGroupGood2GetDto>>> SalGroupGood2Get() => await Mediator.Send(new SalGroupGood2GetQuery());
}
