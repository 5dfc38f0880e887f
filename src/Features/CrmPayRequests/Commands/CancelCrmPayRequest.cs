using FluentValidation;
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces.Persistence;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Features.CheckingAccountDetails.Command.Create;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Events.CheckingAccountDetails.Create;
using CrmWebApi.Application.Features.FinancialDocuments.Queries.GetFinancialDocumentFull;  
using CrmWebApi.Application.Common.Enums;
using Microsoft.Extensions.Logging;
using CrmWebApi.Application.Common.Interfaces.General;
using RavandEngine.Application.Interfaces;
using RavandEngine.Application.Features.Workflows.Queries.GetPhaseActions;
using System;
using System.Linq;
using System.Threading.Tasks;
using CleanArchitecture.Application.Features.Customers.Notification;
using CleanArchitecture.Application.Common.Interfaces.Services;
using RavandEngine.Domain.Enums;
using CrmWebApi.Application.Features.FinancialDocuments.Commands.Create;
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
        var CrmPayRequest = await _unitOfWork.CrmPayRequests.GetAll
            .FirstOrDefaultAsync(r => r.PkfCrmPayRequest == request.PkfCrmPayRequest);
        CrmPayRequest!.FkfStatus = 3;

        await _unitOfWork.Commit(cancellationToken, changeUserId: false, authorization: false);
        return new Response<int>(0);
    }
}
