/*
 * Cancels a request inquiry as a MediatR handler: it loads the inquiry by its key through the unit
 * of work, changes its status code on the tracked entity, commits, and returns 0. A missing key
 * ends the call with an exception instead of a result.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using RavandEngine.Application.Interfaces;
using Resources;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Commands
{
    public class CancelCrmRequestInquiryCommandHandler : IRequestHandler<CancelCrmRequestInquiryCommand, int>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IWorkflowRuntime workflowRuntimeService;
        private readonly IWorkflowInstanceService workflowInstanceService;
        private readonly ISender mediator;

        public CancelCrmRequestInquiryCommandHandler(
            ISadraUnitOfWork context,
            IMapper mapper,
            IDateTimeProvider dateTimeProvider,
            IWorkflowRuntime workflowRuntimeService,
            ISender mediator,
            IWorkflowInstanceService workflowInstanceService)
        {
            _unitOfWork = context;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
            this.workflowRuntimeService = workflowRuntimeService;
            this.mediator = mediator;
            this.workflowInstanceService = workflowInstanceService;
        }

        public async Task<int> Handle( CancelCrmRequestInquiryCommand request, CancellationToken cancellationToken)
        {
            // The entity is loaded from the tracked set, so the later status change is picked up
            // by Commit. If no row has this key, an ApplicationException is thrown with the
            // formatted not-found message.
            var crmRequestInquiry = await _unitOfWork.CrmRequestInquiries
                                          .GetAll
                                         .FirstOrDefaultAsync(r => r.PkfCrmRequestInquiry == request.PkfCrmRequestInquiry)
                ?? throw new ApplicationException(string.Format(Messages.Errors.NotFoundObject, "درخواست استعلام " + request.PkfCrmRequestInquiry));

            crmRequestInquiry.FkfStatus = 3; // 3 => Deactive

            // Without this commit, the status change exists only on the in-memory entity and is
            // never saved.
            await _unitOfWork.Commit(cancellationToken, false, false);

            // The result never carries the key or the new status; a caller gets 0 whenever no
            // exception was thrown.
            return 0;

        }
    }
}
