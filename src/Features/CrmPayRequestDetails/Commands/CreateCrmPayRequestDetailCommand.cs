/*
 * Creates a pay request detail row and then attaches any uploaded files to it as generic
 * documents. The handler rejects a request whose parent request, pay type, price or creator id is
 * zero. It maps the command onto a new entity with AutoMapper, stamps Persian and Gregorian
 * creation dates, the creator and a fresh UID, and commits. Only after that commit is the row's
 * key used, so the document commands sent afterwards can reference it. The command holds the
 * creator and employee ids in private fields reached through Get and Set methods, so the caller
 * must set them in code.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.CrmPayRequests;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using MediatR;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.WorkflowRuntimes;
using CrmWebApi.Application.Common.Interfaces.Services.Cashes;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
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
    public class CreateCrmPayRequestDetailCommandHandler : IRequestHandler<CreateCrmPayRequestDetailCommand, Response<int>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IWorkflowRuntimeService workflowRuntimeService;
        private readonly ISender mediator;
        private readonly ISqlRunService sqlRunService;
        private readonly ICashGetPayService cashGetPayService;

        public CreateCrmPayRequestDetailCommandHandler(ICashGetPayService cashGetPayService, ISqlRunService sqlRunService, ISylerioUnitOfWork context, IMapper mapper, IDateTimeProvider dateTimeProvider, IWorkflowRuntimeService workflowRuntimeService, ISender mediator)
        {
            _unitOfWork = context;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
            this.workflowRuntimeService = workflowRuntimeService;
            this.mediator = mediator;
            this.sqlRunService = sqlRunService;
            this.cashGetPayService = cashGetPayService;
        }
        
        public async Task<Response<int>> Handle(CreateCrmPayRequestDetailCommand request, CancellationToken cancellationToken)
        {
            // Checks run in order and return on the first failure, so at most one message comes
            // back; each message fills a resource template with the field name.
            if (request.FkfCrmPayRequest == 0)
                return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.IsRequired, " FkfCrmPayRequest ") });
            if (request.FkfCrmPayType == 0)
                return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.IsRequired, " FkfCrmPayType ") });
            // Only an exact zero price fails this check.
            if (request.Price == 0)
                return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.GreaterThanZero, " Price ") });
            // A creator id of 0 is the field's default when SetFkfContactCreator was never called,
            // and it is reported as an invalid token.
            if (request.GetFkfContactCreator()== 0)
                return new Response<int>(0, new List<string> { Resources.Messages.Errors.InvalidToken });

            // AutoMapper copies the command's data fields; the creator is then set explicitly
            // because it lives in a private field rather than a property.
            var entity = _mapper.Map<CrmPayRequestDetail>(request);
            entity.CreateDate =await dateTimeProvider.GetCurrentDatePersianAsync();
            entity.CreateDateM =await dateTimeProvider.GetCurrentDateAsync();
            entity.FkfContactCreator = request.GetFkfContactCreator();
            entity.UID = Guid.NewGuid();
            // A null moein key is normalized to 0 so the stored value is never null; an existing 0
            // stays 0.
            if (entity.FkfMoein == null || entity.FkfMoein == 0)
                entity.FkfMoein = 0;

            // PayDate digits are converted by ToEngNumber before saving; a null or empty date is
            // stored unchanged.
            if(!string.IsNullOrEmpty(entity.PayDate))
                entity.PayDate= dateTimeProvider.ToEngNumber(entity.PayDate);

            _unitOfWork.CrmPayRequestDetails.Insert(entity);
            // This commit comes before the file loop so the saved row's PkfCrmPayRequestDetail is
            // available as FkfDocumentReference for each document.
            await _unitOfWork.Commit(cancellationToken);

            if (request.FileBaseInfos != null && request.FileBaseInfos.Count > 0)
            {
                foreach (var item in request.FileBaseInfos)
                {
                    // An entry whose scan is null or empty is skipped without failing the request.
                    if (item.GetFileScan() != null && item.GetFileScan().Length > 0)
                    {
                        var gendoc = new GenDocumentCreateCommand(new GenDocumentCreateDto()
                        {
                            UId = entity.UID,
                            DocumentType = "جزئیات دستور پرداخت",
                            FkfDocumentReference = entity.PkfCrmPayRequestDetail,
                            Memo = "فایل مستند مرتبط با جزئیات دستور پرداخت سریال " ,
                            FileSize = item.GetFileSize(),
                            FileExt = GetExtention(item.GetFileName()),
                            filename = item.GetFileName(),
                            FileScan = item.GetFileScan(),
                            DocumentReferenceTableName = "CrmPayRequestDetail"
                        });
                        var gendocRes = await mediator.Send(gendoc);
                        // The first failing document stops the loop and returns a failure, but the
                        // detail row and any documents already created stay saved. ErrorList is
                        // used when present; when it is null, the Messages string becomes the
                        // single error.
                        if (!gendocRes.Succeeded)
                            return new Response<int>(isSuccess: false, gendocRes.ErrorList ?? new List<string> { gendocRes.Messages });
                    }
                }
            }
            return new Response<int>(entity.PkfCrmPayRequestDetail);
        }

        /// <summary>
        /// Same rule as in AddFileCommandHandler: "a.JPG" gives "JPG", and a missing name or a name
        /// without an extension gives an empty string.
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

    public class CreateCrmPayRequestDetailCommand : CrmPayRequestDetailBase, IRequest<Response<int>>,IBaseRequest, IMapFrom<CrmPayRequestDetail>
    {
        private int fkfContactCreator;
        private int fkfEmployee;

        public CreateCrmPayRequestDetailCommand()
        {
        }
        public int FkfCrmPayRequest { get; set; }

        public int GetFkfContactCreator()
        {
             return fkfContactCreator;
        }
        public void SetFkfContactCreator(int value)
        {
            fkfContactCreator = value;
        }

        public int GetFkfEmployee()
        {
            return fkfEmployee;
        }

        public void SetFkfEmployee(int value)
        {
            fkfEmployee = value;
        }
        /// <summary>
        /// accYear is exposed both as a public property and through internal accessors that read
        /// and write the same property.
        /// </summary>
        public int accYear { get; set; }
        internal void setAccYear(int v)
        {
            accYear = v;
        }
        internal int getAccYear()
        {
            return accYear;
        }

        /// <summary>
        /// Optional uploads; when this is null or empty, only the detail row is created.
        /// </summary>
        public List<FileBaseInfoForCreate> FileBaseInfos { get; set; }
    }
}
