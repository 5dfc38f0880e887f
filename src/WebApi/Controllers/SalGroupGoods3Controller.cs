/*
 * A single GET: the parameterless SalGroupGood3GetQuery goes through Mediator, and its handler's
 * list is returned as given.
 */
using CrmWebApi.Application.Common.Dtos.SalGroupGoods3;
using CrmWebApi.Application.Features.SalGroupGoods3.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalGroupGoods3Controller : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<SalGroupGood3GetDto>>> SalGroupGood3Get() => await Mediator.Send(new SalGroupGood3GetQuery());
}
