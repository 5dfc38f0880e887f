/*
 * Cancels payment requests, attaches a file to one, and lists them for the year in the AccYear
 * header. AddFile builds its command itself from the form field pkfCrmPayRequest and the upload,
 * which is first read into memory.
 */
using CrmWebApi.Application.Features.CrmPayRequests.Commands;
using CrmWebApi.Application.Features.CrmPayRequests.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CrmPayRequestsController : ApiControllerBase
{
    [HttpPut]
    public async Task<Response<int>> CancelCrmPayRequest([FromBody] CancelCrmPayRequestCommand command)
        => await Mediator.Send(command);

    [HttpPost]
    public async Task<Response<int>> AddFile([FromForm] int pkfCrmPayRequest, IFormFile file)
        => await Mediator.Send(new AddFileCommand { PkfCrmPayRequest = pkfCrmPayRequest, FileBaseInfo = await file.ToFileBaseInfo() });

    [HttpGet]
    public async Task<Response<List<CrmPayRequestListDto>>> GetCrmPayRequestList([FromQuery] GetCrmPayRequestListQuery query)
    {
        query.SetAccYear(AccYear);
        return await Mediator.Send(query);
    }
}
