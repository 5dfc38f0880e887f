/*
 * Stores the final amounts of one detail row, stamps its parent request as edited and confirmed,
 * commits, and then sets IsFinalAmountSet on the request's workflow instance. Unlike the multi-row
 * handler, it does not reject a row whose amounts are both zero or both null.
 */
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using RavandEngine.Application.Interfaces;

namespace CrmWebApi.Application.Features.CrmRequestGoodDetails.Commands;

public class SetAmountFinalOneRowCommandHandler : IRequestHandler<SetAmountFinalOneRowCommand, Response<bool>>
{
    private readonly ISender _mediator;
    private readonly ISylerioUnitOfWork _context;
    private readonly IWorkflowInstanceService workflowInstanceService;
    private readonly IProformaService proformaService;
    private readonly IDateTimeProvider dateTimeProvider;

    public SetAmountFinalOneRowCommandHandler(ISylerioUnitOfWork context, 
        IWorkflowInstanceService workflowInstanceService, 
        IProformaService proformaService,
        IDateTimeProvider dateTimeProvider, ISender mediator)
    {
        _context = context;
        this.workflowInstanceService = workflowInstanceService;
        this.proformaService = proformaService;
        this.dateTimeProvider = dateTimeProvider;
        _mediator = mediator;
    }

    /// <summary>
    /// The checks return on the first failure. The detail is found by its own id only, and its
    /// parent request is reached through the detail's FkfCrmRequestGood.
    /// </summary>
    public async Task<Response<bool>> Handle(SetAmountFinalOneRowCommand request, CancellationToken cancellationToken)
    {
        if (request.PkfCrmRequestGoodDetail == 0)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.GreaterThanZero, " شناسه جزئیات درخواست کالا ")});
        
        // A null amount compared with 0 gives false, so null passes this check and is later stored
        // as null.
        if (request.amountFinal1 < 0)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.GreaterThanZero, " مقدار نهایی اصلی ")});
        
        if (request.amountFinal2 < 0)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.GreaterThanZero, " مقدار نهایی فرعی ")});
        
        // There is no parent request id in this command, so any existing detail id is accepted.
        var updateEntity = await _context.CrmRequestGoodDetails.GetAll
            .FirstOrDefaultAsync(i => i.PkfCrmRequestGoodDetail == request.PkfCrmRequestGoodDetail, cancellationToken);

        if (updateEntity == null)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.NotFoundObject, "شناسه جزئیات درخواست کالا" + request.PkfCrmRequestGoodDetail.ToString())});

        // Both values are copied as given, so a null here clears any amount stored earlier.
        updateEntity.amountFinal1 = request.amountFinal1;
        updateEntity.amountFinal2 = request.amountFinal2;
        
        _context.CrmRequestGoodDetails.Update(updateEntity);

        var updateHeaderEntity = await _context.CrmRequestGoods.GetAll
            .FirstOrDefaultAsync(r => r.PkfCrmRequestGood == updateEntity.FkfCrmRequestGood);
        updateHeaderEntity.FkfContactEditor = request.GetFkfContactEditor();
        updateHeaderEntity.EditDate = await dateTimeProvider.GetCurrentDatePersianAsync();
        updateHeaderEntity.EditDateM = await dateTimeProvider.GetCurrentDateAsync();
        // Setting the final amount on even one row moves the whole request to Confirmed.
        updateHeaderEntity.FkfStatus = (int)Sale_Entity.Enums.CrmRequestGoodStatus.Confirmed;


        // Details and header are saved in one commit, before the workflow variable is set, so the
        // variable never runs ahead of the stored data.
        await _context.Commit(cancellationToken);
        await workflowInstanceService.SetVariableAsync(updateHeaderEntity.FkfWorkFlowInstance.Value,
            "IsFinalAmountSet", true, true);
        return new Response<bool>(true);
    }
}
