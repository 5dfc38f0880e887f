/*
 * Attaches one uploaded file to an existing pay request detail as a generic document. The handler
 * first reads the detail through the mediator by its key. It then builds a document-create command
 * that carries the detail's UID and key as the reference, together with the file's size, name,
 * extension and bytes, and sends that through the mediator as well. On success the new document's
 * id is returned; otherwise the other command's errors become a failed response whose data is 0.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.CrmPayRequests;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Models;
using MediatR;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.WorkflowRuntimes;
using CrmWebApi.Application.Features.CrmPayRequestDetails.Queries;

using System.Threading.Tasks;
using System.Threading;
using System;
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using CrmWebApi.Application.Features.GenDocuments.Commands.Create;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CrmWebApi.Application.Features.CrmPayRequestDetails.Commands
{
    public class AddFileCommandHandler : IRequestHandler<AddFileCommand, Response<int>>
    {
        private readonly IMapper _mapper;
        private readonly ISender mediator;
        private readonly IDateTimeProvider dateTimeProvider;

        public AddFileCommandHandler(ISender mediator, IMapper mapper, IDateTimeProvider dateTimeProvider, IWorkflowRuntimeService workflowRuntimeService)
        {
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
            this.mediator = mediator;
        }
        
        public async Task<Response<int>> Handle(AddFileCommand request, CancellationToken cancellationToken)
        {
            // The detail is read through its query handler, not the unit of work, and the result's
            // Data is used directly: its UID and PkfCrmPayRequestDetail become the document's
            // owner and reference.
            var resData = await mediator.Send(new GetCrmPayRequestDetailByIdQuery(request.PkfCrmPayRequestDetail));
            var entity = resData.Data;

            // DocumentReferenceTableName and FkfDocumentReference together tie the document back
            // to this row; the extension comes from the file name, not from the file's bytes.
            var gendoc = new GenDocumentCreateCommand(new GenDocumentCreateDto()
            {
                UId= entity.UID,
                DocumentType= "جزئیات دستور پرداخت",
                FkfDocumentReference= entity.PkfCrmPayRequestDetail,
                Memo= "فایل مستند مرتبط با جزئیات دستور پرداخت",
                FileSize= request.FileBaseInfo.GetFileSize(),
                FileExt = GetExtention(request.FileBaseInfo.GetFileName()),
                filename= request.FileBaseInfo.GetFileName(),
                FileScan= request.FileBaseInfo.GetFileScan(),
                DocumentReferenceTableName= "CrmPayRequestDetail"
            });
            var pkfDocRes = await mediator.Send(gendoc);            
            if (pkfDocRes.Succeeded)
                return new Response<int>(pkfDocRes.Data);
            else
            {
                // A non-empty Messages string wins and becomes the only error returned; otherwise
                // the ErrorList entries are copied, and if both are empty the failed response
                // carries an empty list.
                var errors = new List<string>();
                if (string.IsNullOrEmpty(pkfDocRes.Messages))
                {
                    if (pkfDocRes.ErrorList != null && pkfDocRes.ErrorList.Count > 0)
                        errors.AddRange(pkfDocRes.ErrorList);
                }
                else
                    errors.Add(pkfDocRes.Messages);
                return new Response<int>(0, errors);
            }
            

        }
        /// <summary>
        /// Returns the extension without its leading dot: for "scan.final.pdf", Path.GetExtension
        /// gives ".pdf" and Remove(0, 1) turns it into "pdf"; a null or empty name, or a name with
        /// no extension such as "readme", gives an empty string.
        /// </summary>
        private string GetExtention(string filename)
        {
            if (!string.IsNullOrEmpty(filename))
            {
                var extension = Path.GetExtension(filename);
                return string.IsNullOrEmpty(extension) ? "" : extension.Remove(0, 1);
            }
            return "";
            

        }
    }

    /// <summary>
    /// MediatR request: PkfCrmPayRequestDetail picks the detail, and FileBaseInfo supplies the
    /// upload's name, size and bytes through its getter methods.
    /// </summary>
    public class AddFileCommand : IRequest<Response<int>>,IBaseRequest
    {
        public AddFileCommand()
        {
        }
        public int PkfCrmPayRequestDetail { get; set; }

        public FileBaseInfoForCreate FileBaseInfo { get; set; }

    }
}
