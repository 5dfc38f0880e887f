/*
 * A single GET that sends a parameterless goods-matter query through Mediator and returns the
 * handler's list.
 */
using CrmWebApi.Application.Common.Dtos.SalGoodsMatters;
using CrmWebApi.Application.Features.SalGoodsMatters.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalGoodsMattersController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<SalGoodsMatterGetDto>>> SalGoodsMatterGet() => await Mediator.Send(new SalGoodsMatterGetQuery());
}
