/*
 * Returns the form filters for the query-string parameters, straight from the mediator.
 */
using CrmWebApi.Application.Common.Dtos.GenFormFilters;
using CrmWebApi.Application.Features.GenFormFilters.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class GenFormFiltersController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<GenFormFilterGetDto>>> GenFormFilterGet([FromQuery] GenFormFilterGetQuery query) => await Mediator.Send(query);
}
