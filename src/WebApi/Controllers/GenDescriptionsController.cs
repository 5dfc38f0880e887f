/*
 * Returns descriptions for the query-string parameters, passed straight through the mediator.
 */
using CrmWebApi.Application.Common.Dtos.GenDescriptions;
using CrmWebApi.Application.Features.GenDescriptions.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class GenDescriptionsController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<GenDescriptionDto>>> GenDescription([FromQuery] GenDescriptionQuery query) => await Mediator.Send(query);
}
