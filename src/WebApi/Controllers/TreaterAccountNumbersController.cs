/*
 * Treater account numbers: a POST that creates one from a DTO and returns the handler's int, and a
 * GET that lists them as PublicReturnDto rows from a query-string filter.
 */
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Features.TreaterAccountNumbers.Commands.Create;
using CrmWebApi.Application.Features.TreaterAccountNumbers.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class TreaterAccountNumbersController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> CreateTreaterAccountNumber(CreateTreaterAccountNumberCommandDto command) => await Mediator.Send(command);

    [HttpGet]
    public async Task<Response<List<PublicReturnDto>>> TreaterAccountNumber([FromQuery] TreaterAccountNumberQuery query) => await Mediator.Send(query);
}
