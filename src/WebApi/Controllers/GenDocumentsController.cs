/*
 * Stores, deletes and lists generic documents by UId, with or without their file contents.
 * Creation comes from a multipart form. When a file is attached, its contents and details replace
 * the form's values; otherwise the form's fields go to the mediator as they are.
 */
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using CrmWebApi.Application.Features.GenDocuments.Commands.Create;
using CrmWebApi.Application.Features.GenDocuments.Commands.Delete;
using CrmWebApi.Application.Features.GenDocuments.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public partial class GenDocumentsController : ApiControllerBase
{
    /// <summary>The uploaded file gives the document its bytes, name, size and extension.</summary>
    [HttpPost]
    public async Task<Response<int>> GenDocumentCreate([FromForm] GenDocumentCreateDto document, IFormFile? file)
    {
        if (file != null)
        {
            var info = await file.ToFileBaseInfo();
            (document.FileScan, document.filename, document.FileSize) = (info.GetFileScan(), info.GetFileName(), info.GetFileSize());
            // The extension is kept without its dot and in its original case: report.PDF gives
            // PDF, archive.tar.gz gives gz, and a name without an extension gives an empty string.
            document.FileExt = Path.GetExtension(file.FileName).TrimStart('.');
        }
        return await Mediator.Send(new GenDocumentCreateCommand(document));
    }

    [HttpDelete]
    public async Task<Response<int>> GenDocumentDelete([FromBody] GenDocumentDeleteCommand command)
        => await Mediator.Send(command);

    [HttpGet]
    public async Task<Response<List<GenDocumentGetDto>>> GenDocumentGetByUId([FromQuery] GenDocumentGetByUIdQuery query)
        => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<List<GenDocumentGetDto>>> GenDocumentWithoutFileScanGetByUId([FromQuery] GenDocumentWithoutFileScanGetByUIdQuery query)
        => await Mediator.Send(query);
}
