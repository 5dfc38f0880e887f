/*
 * Read-only accounting lookups. Each GET binds its query from the query string and returns the
 * mediator's response unchanged, for example GET api/Accountings/Moein.
 */
using CrmWebApi.Application.Common.Dtos.Accountings;
using CrmWebApi.Application.Features.Accountings.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class AccountingsController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<KindTafziliDto>>> KindTafzili([FromQuery] KindTafziliQuery query) => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<List<MoeinDto>>> Moein([FromQuery] MoeinQuery query) => await Mediator.Send(query);
}
