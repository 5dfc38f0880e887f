/*
 * Payment-request detail lines. Creation comes from a multipart form with any number of
 * attachments. Edits and deletes come from the body and are stamped with the caller's contact id,
 * and a single file can be added to a line later. Every uploaded file is read fully into memory
 * before the command is sent.
 */
using CrmWebApi.Application.Features.CrmPayRequestDetails.Commands;
using CrmWebApi.Application.Features.CrmPayRequestDetails.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CrmPayRequestDetailsController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> CreateCrmPayRequestDetail([FromForm] CreateCrmPayRequestDetailCommand command, List<IFormFile>? files)
    {
        command.SetFkfContactCreator(ContactId);
        command.SetFkfEmployee(EmployeeId);
        command.setAccYear(AccYear);
        // Starts FileBaseInfos as a new empty list, replacing whatever the form binder put there,
        // so only the files in this request are attached.
        command.FileBaseInfos = [];
        // With no files the list stays empty. Otherwise the files are read one after another, so
        // two uploads give two entries in upload order.
        foreach (var file in files ?? [])
            command.FileBaseInfos.Add(await file.ToFileBaseInfo());
        return await Mediator.Send(command);
    }

    [HttpPut]
    public async Task<Response<int>> UpdateCRMPayRequestDetail([FromBody] UpdateCRMPayRequestDetailCommand command)
    {
        command.SetFkfContactEditor(ContactId);
        return await Mediator.Send(command);
    }

    [HttpDelete]
    public async Task<Response<bool>> DeleteCrmPayRequestDetail([FromBody] DeleteCrmPayRequestDetailCommand command)
    {
        command.SetFkfContactDeleter(ContactId);
        return await Mediator.Send(command);
    }

    [HttpPut]
    public async Task<Response<int>> UpdateCheckDetail([FromBody] UpdateCheckDetailCommand command)
    {
        command.SetpkfEmployee(EmployeeId);
        command.SetFkfContactEditor(ContactId);
        return await Mediator.Send(command);
    }

    [HttpPost]
    public async Task<Response<int>> AddFile([FromForm] int pkfCrmPayRequestDetail, IFormFile file)
        => await Mediator.Send(new AddFileCommand { PkfCrmPayRequestDetail = pkfCrmPayRequestDetail, FileBaseInfo = await file.ToFileBaseInfo() });
}
