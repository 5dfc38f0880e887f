/*
 * Fetches one goods request through a query bound from the query string and returns the mediator's
 * response unchanged.
 */
using CrmWebApi.Application.Features.CrmRequestGoodByIds.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CrmRequestGoodByIdsController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<CrmRequestGoodByIdQueryDto>> CrmRequestGoodById([FromQuery] CrmRequestGoodByIdQuery query)
        => await Mediator.Send(query);
}
