/*
 * A single GET that sends the parameterless SalGroupGood1GetQuery through Mediator and returns the
 * handler's Response list unchanged.
 */
using CrmWebApi.Application.Common.Dtos.SalGroupGoods1;
using CrmWebApi.Application.Features.SalGroupGoods1.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalGroupGoods1Controller : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<SalGroupGood1GetDto>>> SalGroupGood1Get() => await Mediator.Send(new SalGroupGood1GetQuery());
}
