/*
 * Deletes one pay request detail by its key. The handler rejects key 0 and loads the row through
 * the unit of work. When no row matches, it returns a failed response with a not-found message;
 * otherwise it deletes and commits the row and answers true. The command carries a deleter id in a
 * private field set through SetFkfContactDeleter.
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

using System.Threading.Tasks;
using System.Threading;
using System;
using CrmWebApi.Application.Common.Interfaces.Services.Cashes;
using System.Collections.Generic;

namespace CrmWebApi.Application.Features.CrmPayRequestDetails.Commands
{
    public class DeleteCrmPayRequestDetailCommandHandler : IRequestHandler<DeleteCrmPayRequestDetailCommand, Response<bool>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IWorkflowRuntimeService workflowRuntimeService;
        private readonly ISender mediator;
        private readonly ICashGetPayService cashGetPayService;

        public DeleteCrmPayRequestDetailCommandHandler(ICashGetPayService cashGetPayService, ISylerioUnitOfWork context, IMapper mapper, IDateTimeProvider dateTimeProvider, IWorkflowRuntimeService workflowRuntimeService, ISender mediator)
        {
            _unitOfWork = context;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
            this.workflowRuntimeService = workflowRuntimeService;
            this.mediator = mediator;
            this.cashGetPayService = cashGetPayService;
        }
        
        public async Task<Response<bool>> Handle(DeleteCrmPayRequestDetailCommand request, CancellationToken cancellationToken)
        {
            // Key 0 is the int default, meaning no id was supplied; it is rejected before any
            // database call is made.
            if (request.PkfCrmPayRequestDetail == 0)
                return new Response<bool>(false, new List<string> { string.Format(Resources.Messages.Errors.IsRequired, " PkfCrmPayRequestDetail ") });

            // FirstOrDefaultAsync gives null when no row has that key, and the next check turns
            // that into a false response rather than an exception; the two update handlers throw
            // in the same case.
            var entity = await _unitOfWork.CrmPayRequestDetails.GetAll.FirstOrDefaultAsync(r => r.PkfCrmPayRequestDetail == request.PkfCrmPayRequestDetail);
            if (entity == null)
                return new Response<bool>(false,new List<string> { string.Format(Resources.Messages.Errors.NotFoundObject, " اطلاعات با شناسه " + request.PkfCrmPayRequestDetail) });
            _unitOfWork.CrmPayRequestDetails.Delete(entity);
            // Delete only marks the entity for removal; the row is removed from the database only
            // when Commit runs.
            await _unitOfWork.Commit(cancellationToken);
            return new Response<bool>(true);
        }
    }

    /// <summary>
    /// Request for the delete; the key is a bindable property, while the deleter id is reached only
    /// through its Get and Set methods.
    /// </summary>
    public class DeleteCrmPayRequestDetailCommand : IRequest<Response<bool>>,IBaseRequest
    {
        private int fkfContactDeleter;

        public DeleteCrmPayRequestDetailCommand()
        {
        }
        public int PkfCrmPayRequestDetail { get; set; }

        public int GetFkfContactDeleter()
        {
             return fkfContactDeleter;
        }
        public void SetFkfContactDeleter(int value)
        {
            fkfContactDeleter = value;
        }

    }
}
