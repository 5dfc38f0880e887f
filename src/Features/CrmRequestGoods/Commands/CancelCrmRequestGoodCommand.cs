/*
 * Cancels a goods request by setting its status to the Cancelled enum value and saving the change.
 * The handler loads the entity through the unit of work and throws ApplicationException if no row
 * matches the id. It then changes only FkfStatus and commits. It returns 0 whenever it succeeds.
 * The command record also carries a contact id and a workflow instance id, but the handler reads
 * only the request id.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using RavandEngine.Application.Interfaces;

namespace CrmWebApi.Application.Features.CrmRequestGoods.Commands
{
    public class CancelCrmRequestGoodCommandHandler : IRequestHandler<CancelCrmRequestGoodCommand, int>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IWorkflowRuntime workflowRuntimeService;
        private readonly IWorkflowInstanceService workflowInstanceService;
    private readonly ISender mediator;

    public CancelCrmRequestGoodCommandHandler(ISadraUnitOfWork context, IMapper mapper, IDateTimeProvider dateTimeProvider, IWorkflowRuntime workflowRuntimeService, ISender mediator, IWorkflowInstanceService workflowInstanceService)
        {
            _unitOfWork = context;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
            this.workflowRuntimeService = workflowRuntimeService;
            this.mediator = mediator;
            this.workflowInstanceService = workflowInstanceService;
        }



        public async Task<int> Handle(CancelCrmRequestGoodCommand request, CancellationToken cancellationToken)
        {



     
        // The lookup does not receive the cancellation token. A missing row raises
        // ApplicationException with the NotFoundObject message, formatted with the id.
        CrmRequestGood? crmRequestGood = await _unitOfWork.CrmRequestGoods.GetAll.FirstOrDefaultAsync(r => r.PkfCrmRequestGood == request.PkfCrmRequestGood)
            ?? throw new ApplicationException(string.Format(Resources.Messages.Errors.NotFoundObject, " درخواست کالا با شناسه " + request.PkfCrmRequestGood));

        // The current status is not checked, so a request that is already confirmed or cancelled
        // is still set to Cancelled.
        crmRequestGood.FkfStatus = (int)Sale_Entity.Enums.CrmRequestGoodStatus.Cancelled;

        // The commit saves the status change that the unit of work is tracking on the loaded
        // entity.
        await _unitOfWork.Commit(cancellationToken);

        // The return value does not depend on the request, so callers learn about failure only
        // through the exception.
        return 0;

        }
    }



    public record CancelCrmRequestGoodCommand(
        int? PkfCrmRequestGood,
        int? FkfContact,
        int? FkfWorkflowInstance) :
        IRequest<int>;
}
