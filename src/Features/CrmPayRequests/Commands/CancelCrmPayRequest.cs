/*
 * Handles the cancel command for a pay request by changing its stored status. The handler looks up
 * the pay request by its key through the unit of work. If no row matches, it returns a response
 * with value 0 and a formatted not-found message that includes the requested key. Otherwise it
 * sets the status code to 3 on the loaded entity and commits the unit of work.
 */
using FluentValidation;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Interfaces;
using Microsoft.Extensions.Logging;
using CrmWebApi.Application.Common.Interfaces.General;
using RavandEngine.Application.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using RavandEngine.Domain.Entities;

namespace CrmWebApi.Application.Features.CrmPayRequests.Commands;

public record CancelCrmPayRequestCommand(int? PkfCrmPayRequest,int? FkfWorkflowInstance) : IRequest<Response<int>>
{
    public int? FkfContact { get; set; }
} 

public class CancelCrmPayRequestCommandHandler : IRequestHandler<CancelCrmPayRequestCommand, Response<int>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;
    private readonly IDateTimeProvider dateTimeProvider;
    private readonly IWorkflowRuntime workflowRuntimeService;
    private readonly IWorkflowInstanceService workflowInstanceService;
    
    private readonly ISender mediator;
    public CancelCrmPayRequestCommandHandler(ISadraUnitOfWork context, IMapper mapper,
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

    public async Task<Response<int>> Handle(CancelCrmPayRequestCommand request, CancellationToken cancellationToken)
    {
        // A missing match, including a request whose key has no corresponding row, leads to the
        // not-found response below rather than an exception.
        var crmPayRequest = await _unitOfWork.CrmPayRequests.GetAll
            .FirstOrDefaultAsync(r => r.PkfCrmPayRequest == request.PkfCrmPayRequest);
        if (crmPayRequest == null)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.NotFoundObject, " دستور پرداخت با شناسه " + request.PkfCrmPayRequest) });
        // The status is changed on the entity loaded above and is only persisted by the Commit
        // that follows, so the order of these two steps matters.
        crmPayRequest.FkfStatus = 3;

        await _unitOfWork.Commit(cancellationToken, false, false);
        // On success the data value is also 0, the same value the not-found branch returns, so
        // callers must tell the two outcomes apart by the error list rather than by the number.
        return new Response<int>(0);
    }
}
