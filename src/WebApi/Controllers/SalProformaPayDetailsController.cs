/*
 * Create, update, delete and list endpoints for proforma pay details, each sending its command or
 * query through Mediator. Create and update return the handler's int and delete returns a bool.
 * Every command, the delete included, is read from the request body.
 */
using CrmWebApi.Application.Common.Dtos.SalProformaPayDetails;
using CrmWebApi.Application.Features.SalProformaPayDetails.Commands.Create;
using CrmWebApi.Application.Features.SalProformaPayDetails.Commands.Delete;
using CrmWebApi.Application.Features.SalProformaPayDetails.Commands.Update;
using CrmWebApi.Application.Features.SalProformaPayDetails.Querys.GetAll;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalProformaPayDetailsController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> SalProformaPayDetailCreate([FromBody] SalProformaPayDetailCreateCommand command)
        => await Mediator.Send(command);

    [HttpPut]
    public async Task<Response<int>> SalProformaPayDetailUpdate([FromBody] SalProformaPayDetailUpdateCommand command)
        => await Mediator.Send(command);

    [HttpDelete]
    public async Task<Response<bool>> SalProformaPayDetailDelete([FromBody] SalProformaPayDetailDeleteCommand command)
        => await Mediator.Send(command);

    /// <summary>
    /// The list query is built with no filter of its own.
    /// </summary>
    [HttpGet]
    public async Task<Response<List<SalProformaPayDetailDto>>> SalProformaPayDetailGetAll()
        => await Mediator.Send(new SalProformaPayDetailGetAllQuery());
}
