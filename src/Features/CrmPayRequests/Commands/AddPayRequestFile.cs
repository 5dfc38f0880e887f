/*
 * Attaches an uploaded file to an existing pay request as a general document. The handler first
 * loads the pay request through the mediator. It then builds a document-create command from the
 * request's UID, key and serial together with the file's size, name, extension and scan data. It
 * sends that command through the same mediator and turns the result into a Response<int> that
 * carries either the new document key or the collected error messages.
 */
using System;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.WorkflowRuntimes;
using CrmWebApi.Application.Features.CrmPayRequests.Queries;
using CrmWebApi.Application.Features.GenDocuments.Commands.Create;
using CrmWebApi.Domain.Entities;
using MediatR;

namespace CrmWebApi.Application.Features.CrmPayRequests.Commands;

/// <summary>
/// Carries the key of the pay request to attach to and the file payload; the handler answers with
/// the created document's key.
/// </summary>
public class AddFileCommand : IRequest<Response<int>>
{

    public AddFileCommand()
    {
    }

    public int PkfCrmPayRequest { get; set; }
    public FileBaseInfoForCreate FileBaseInfo { get; set; } = null!;
}

public class AddFileCommandHandler : IRequestHandler<AddFileCommand, Response<int>>
{
    private readonly IMapper _mapper;
    private readonly ISender mediator;
    private readonly IDateTimeProvider dateTimeProvider;

    public AddFileCommandHandler(ISender mediator, IMapper mapper,
    IDateTimeProvider dateTimeProvider,
    IWorkflowRuntimeService workflowRuntimeService
    )
    {
        _mapper = mapper;
        this.dateTimeProvider = dateTimeProvider;
        this.mediator = mediator;
    }

    public async Task<Response<int>> Handle(AddFileCommand request, CancellationToken cancellationToken)
    {

        // The loaded pay request supplies the UID, key and serial that are written onto the
        // document below.
        var resData = await mediator.Send(new GetCrmPayRequestByIdQuery(request.PkfCrmPayRequest));
        var entity = resData.Data!;
        // The document points back to its owner through FkfDocumentReference plus the table name
        // "CrmPayRequest", and its memo ends with the request's serial.
        var gendoc = new GenDocumentCreateCommand(new GenDocumentCreateDto()
        {
            UId = entity.UID,
            DocumentType = "دستور پرداخت",
            FkfDocumentReference = entity.PkfCrmPayRequest,
            Memo = "فایل مستند مرتبط با دستور پرداخت سریال " + entity.Serial,
            FileSize = request.FileBaseInfo.GetFileSize(),
            FileExt = GetExtention(request.FileBaseInfo.GetFileName()),
            filename = request.FileBaseInfo.GetFileName(),
            FileScan = request.FileBaseInfo.GetFileScan(),
            DocumentReferenceTableName = "CrmPayRequest"
        });

        var pkfDocRes = await mediator.Send(gendoc);

        // On success the data is the key returned by the document-create command, passed through
        // unchanged.
        if (pkfDocRes.Succeeded)
            return new Response<int>(pkfDocRes.Data);
        else
        {
            List<string> errors = new List<string>();
            // A non-empty Messages takes precedence and ErrorList is ignored; only when Messages
            // is empty is ErrorList copied, and if both are empty the failure response carries an
            // empty error list.
            if (string.IsNullOrEmpty(pkfDocRes.Messages))
            {
                if ((pkfDocRes.ErrorList ?? new()).Count > 0)
                {
                    errors.AddRange(pkfDocRes.ErrorList!);
                }
            }
            else
            {
                errors.Add(pkfDocRes.Messages!);
            }
            return new Response<int>(0, errors);
        }
    }
    /// <summary>
    /// Returns the extension without its leading dot, for example "scan.pdf" gives ".pdf" and then
    /// "pdf", while "README" or an empty name gives "".
    /// </summary>
    private string GetExtention(string filename)
    {
        if (!string.IsNullOrEmpty(filename))
        {
            var extension = Path.GetExtension(filename);
            return extension.Length > 0 ? extension[1..] : "";
        }
        else
            return "";
    }
}
