/*
 * Base-info lookups that all return PublicReturnDto lists. One is filtered by its query-string
 * parameters; contact types and contact prefixes take no input and send newly built queries.
 */
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Features.PayTblBaseInfos.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class PayTblBaseInfosController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<PublicReturnDto>>> PayTblBaseInfoGet([FromQuery] PayTblBaseInfoGetQuery query) => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<List<PublicReturnDto>>> ContactType() => await Mediator.Send(new ContactTypeQuery());

    [HttpGet]
    public async Task<Response<List<PublicReturnDto>>> ContactPrefixe() => await Mediator.Send(new ContactPrefixeQuery());
}
