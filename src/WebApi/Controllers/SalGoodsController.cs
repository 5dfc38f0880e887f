/*
 * Goods lookups forwarded to Mediator: a short list by GET bound from the query string, and child
 * goods by POST, with each query passed on unchanged.
 */
using CrmWebApi.Application.Common.Dtos.SalGoods;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Features.SalGoods.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalGoodsController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<SalGoodsGetShortDto>>> SalGoodsGetShort([FromQuery] SalGoodsGetShortQuery query) => await Mediator.Send(query);

    [HttpPost]
    public async Task<Response<List<SalGoodsDto>>> SalGoodsGetChildsGoods(SalGoodsGetChildsGoodsQuery query) => await Mediator.Send(query);
}
