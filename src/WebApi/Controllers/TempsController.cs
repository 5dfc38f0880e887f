using CrmWebApi.Application.Features.Temps.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class TempsController : ApiControllerBase
{
    /// <summary>The handler answers JSON text, which goes out as it is.</summary>
    [HttpGet]
    public async Task<ContentResult> GetSubProcessPropertyByStartId(int startId)
        => Content(await Mediator.Send(new GetSubProcessPropertyByStartIdQuery(startId)), "application/json");
}
