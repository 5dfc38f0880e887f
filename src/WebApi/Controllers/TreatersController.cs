/*
 * Treater lookups sent through Mediator. The two list queries take their year from the base
 * controller's AccYear after binding, not from the client.
 */
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Features.Treaters.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class TreatersController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<TreaterDto>>> Treater([FromQuery] TreaterQuery query)
    {
        query.SetAccYearId(AccYear);
        return await Mediator.Send(query);
    }

    /// <summary>
    /// Takes no year and returns a single string.
    /// </summary>
    [HttpGet]
    public async Task<Response<string>> TreaterCode([FromQuery] TreaterCodeQuery query) => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<List<CustomerQueryModel>>> AllTreaters()
    {
        var query = new AllTreatersQuery();
        query.SetAccYearId(AccYear);
        return await Mediator.Send(query);
    }
}
