/*
 * Edits the editable fields of an existing pay request detail. The handler requires a non-zero
 * editor id and a non-zero detail key, then loads the entity through the unit of work. It copies
 * the bank, description, pay type, pay date, price and serial fields from the request onto the
 * entity, stamps Persian and Gregorian edit dates and the editor, and commits. Fields that are not
 * copied, such as the parent request, the creator and the creation dates, keep their stored
 * values.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.CrmPayRequests;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Models;
using MediatR;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.WorkflowRuntimes;
using CrmWebApi.Application.Features.CrmPayRequestDetails.Queries;

using System.Threading.Tasks;
using System.Threading;
using System;
using System.Collections.Generic;

namespace CrmWebApi.Application.Features.CrmPayRequestDetails.Commands
{
    public class UpdateCRMPayRequestDetailCommandHandler : IRequestHandler<UpdateCRMPayRequestDetailCommand, Response<int>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IWorkflowRuntimeService workflowRuntimeService;
        private readonly ISender mediator;

        public UpdateCRMPayRequestDetailCommandHandler(ISylerioUnitOfWork context, IMapper mapper, IDateTimeProvider dateTimeProvider, IWorkflowRuntimeService workflowRuntimeService, ISender mediator)
        {
            _unitOfWork = context;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
            this.workflowRuntimeService = workflowRuntimeService;
            this.mediator = mediator;
        }
        
        public async Task<Response<int>> Handle(UpdateCRMPayRequestDetailCommand request, CancellationToken cancellationToken)
        {
            // An editor id of 0 is the default when SetFkfContactEditor was never called, and it
            // is answered as an invalid token before the key is checked.
            if (request.GetFkfContactEditor() == 0)
                return new Response<int>(0, new List<string> { Resources.Messages.Errors.InvalidToken });

            if (request.PkfCrmPayRequestDetail == 0)
                return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.IsRequired, " PkfCrmPayRequestDetail ") });

            if (request.GetFkfContactEditor() == 0)
                return new Response<int>(0, new List<string> { Resources.Messages.Errors.InvalidToken });

            // No explicit update call follows, so the assignments below reach the database through
            // the unit of work's Commit on this loaded entity.
            var entity = await _unitOfWork.CrmPayRequestDetails.GetAll.FirstOrDefaultAsync(r => r.PkfCrmPayRequestDetail == request.PkfCrmPayRequestDetail);
            // A missing row throws ApplicationException instead of returning a failed response, so
            // the caller receives an exception.
            if (entity == null)
                throw new ApplicationException(string.Format(Resources.Messages.Errors.NotFoundObject, " اطلاعات با شناسه " + request.PkfCrmPayRequestDetail));
            
            entity.FkfBankTreater = request.FkfBankTreater;
            entity.Description = request.Description;
            
            entity.FkfCrmPayType = request.FkfCrmPayType;
            // Unlike in creation, PayDate and the serial values are stored exactly as received,
            // without ToEngNumber.
            entity.PayDate = request.PayDate;
            
            entity.Price = request.Price;
            entity.SerialDate = request.SerialDate;
            entity.SerialNo = request.SerialNo;
            entity.EditDate = await dateTimeProvider.GetCurrentDatePersianAsync();
            entity.EditDateM = await dateTimeProvider.GetCurrentDateAsync();
            entity.FkfContactEditor = request.GetFkfContactEditor();

            await _unitOfWork.Commit(cancellationToken);

            return new Response<int>(entity.PkfCrmPayRequestDetail);
        }
    }

    /// <summary>
    /// Shares its data fields with the create command through CrmPayRequestDetailBase; the editor
    /// id sits in a private field and is reached only through its Get and Set methods.
    /// </summary>
    public class UpdateCRMPayRequestDetailCommand : CrmPayRequestDetailBase, IRequest<Response<int>>,IBaseRequest
    {
        private int fkfContactEditor;

        public UpdateCRMPayRequestDetailCommand()
        {
        }
        public int PkfCrmPayRequestDetail { get; set; }

        //Others
        public int GetFkfContactEditor()
        {
             return fkfContactEditor;
        }
        public void SetFkfContactEditor(int value)
        {
            fkfContactEditor = value;
        }
    }
}
