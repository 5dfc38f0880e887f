/*
 * Bank lookups passed to the mediator. GetBanksList takes its filter from the query string, while
 * GetGenBanksList takes no input and sends a newly built query with no arguments.
 */
using CrmWebApi.Application.Common.Dtos.Banks;
using CrmWebApi.Application.Features.Banks.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class BanksController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<BankDto>>> GetBanksList([FromQuery] GetBanksListQuery query) => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<List<GenBankDto>>> GetGenBanksList() => await Mediator.Send(new GetGenBanksListQuery());
}
