/*
 * Four endpoints that build a document from a proforma or a contract. Each one puts the caller's
 * employee id and a root folder on disk into its command before the mediator runs. In the proforma
 * command that field is named rootPath; in the contract commands it is named RootPath.
 */
using CrmWebApi.Application.Features.GenDocuments.Commands.Create;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

/// <summary>The documents made as PDF files from a proforma or a contract.</summary>
public partial class GenDocumentsController
{
    [HttpPost]
    public async Task<Response<int>> GenDocumentCreateProformaDoc([FromBody] GenDocumentCreateProformaDocCommand command)
    {
        command.SetPkfEmployee(EmployeeId);
        command.rootPath = WebRootPath;
        return await Mediator.Send(command);
    }

    [HttpPost]
    public async Task<Response<int>> GenDocumentCreateContractDoc([FromBody] GenDocumentCreateContractDocCommand command)
    {
        command.SetPkfEmployee(EmployeeId);
        command.RootPath = WebRootPath;
        return await Mediator.Send(command);
    }

    [HttpPost]
    public async Task<Response<int>> GenDocumentCreateContractDocPorterage([FromBody] GenDocumentCreateContractDocPorterageCommand command)
    {
        command.SetPkfEmployee(EmployeeId);
        command.RootPath = WebRootPath;
        return await Mediator.Send(command);
    }

    [HttpPost]
    public async Task<Response<int>> GenDocumentCreateContractOrderNoDoc([FromBody] GenDocumentCreateContractOrderNoDocCommand command)
    {
        command.SetPkfEmployee(EmployeeId);
        command.RootPath = WebRootPath;
        return await Mediator.Send(command);
    }

    /// <summary>
    /// Resolved on each access from the request's services. When WebRootPath is null, which ASP.NET
    /// Core leaves it as when the wwwroot folder does not exist, the content root is used instead.
    /// </summary>
    private string WebRootPath
    {
        get
        {
            var environment = HttpContext.RequestServices.GetRequiredService<IWebHostEnvironment>();
            return environment.WebRootPath ?? environment.ContentRootPath;
        }
    }
}
