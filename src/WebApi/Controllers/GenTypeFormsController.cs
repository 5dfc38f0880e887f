/*
 * Returns a paginated list of type forms for the query-string parameters, straight from the
 * mediator.
 */
using CrmWebApi.Application.Common.Dtos.GenTypeForms;
using CrmWebApi.Application.Features.GenTypeForms.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class GenTypeFormsController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<PaginatedList<GenTypeFormGetAllDto>>> GenTypeFormGetAll([FromQuery] GenTypeFormGetAllQuery query)
        => await Mediator.Send(query);
}
