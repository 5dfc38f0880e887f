/*
 * Stores final amounts on several detail rows of one goods request and stamps the request header
 * as edited. Validation runs first and returns on the first failed check. Then each detail is
 * loaded, checked against the header and updated, and the header gets the editor and edit dates.
 * After one commit, the workflow variable IsFinalAmountSet is set on the header's workflow
 * instance.
 */
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMRequestGoods;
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
using RavandEngine.Application.Interfaces;

namespace CrmWebApi.Application.Features.CrmRequestGoodDetails.Commands;

public class SetAmountFinalCommandHandler : IRequestHandler<SetAmountFinalCommand, Response<bool>>
{
    private readonly ISender _mediator;
    private readonly ISylerioUnitOfWork _context;
    private readonly IWorkflowInstanceService workflowInstanceService;
    private readonly IDateTimeProvider dateTimeProvider;

    public SetAmountFinalCommandHandler(ISylerioUnitOfWork context, IWorkflowInstanceService workflowInstanceService, IDateTimeProvider dateTimeProvider, ISender mediator)
    {
        _context = context;
        this.workflowInstanceService = workflowInstanceService;
        this.dateTimeProvider = dateTimeProvider;
        _mediator = mediator;
    }

    /// <summary>
    /// Each failure returns false with a single message, so the caller sees only the first rule
    /// broken. An empty Details list passes every check and the loop does nothing, but the header
    /// is still stamped and the workflow variable is still set.
    /// </summary>
    public async Task<Response<bool>> Handle(SetAmountFinalCommand request, CancellationToken cancellationToken)
    {
        if (request.PkfCrmRequestGood == 0)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.GreaterThanZero, " شناسه درخواست کالا ")});

        if (request.Details == null)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.IsRequired, " جزئیات درخواست کالا ")});

        // Only zero is rejected for the header id above, but here any id of zero or below is
        // rejected.
        if (request.Details.Where(r => r.PkfCrmRequestGoodDetail <= 0).Count() > 0)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.GreaterThanZero, " شناسه جزئیات درخواست کالا ")});

        if (request.Details.Where(r => r.amountFinal1 < 0).Count() > 0)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.InvalidValue, " مقدار نهایی اصلی ")});
        
        if (request.Details.Where(r => r.amountFinal2 < 0).Count() > 0)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.InvalidValue, " مقدار نهایی فرعی ")});

        // A row is rejected only when both amounts are zero: (0, 5) passes and (0, 0) fails.
        if (request.Details.Where(r => r.amountFinal1 == 0 && r.amountFinal2 == 0).Count() > 0)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.InvalidValue, " مقدار نهایی اصلی یا فرعی اجباری است ")});

        foreach (var item in request.Details)
        {
            // The lookup matches both the detail id and the parent request id. A detail that
            // belongs to a different request counts as not found.
            var updateEntity = await _context.CrmRequestGoodDetails.GetAll
                .FirstOrDefaultAsync(i => i.PkfCrmRequestGoodDetail == item.PkfCrmRequestGoodDetail
                                          && i.FkfCrmRequestGood == request.PkfCrmRequestGood, cancellationToken);

            // This return comes before Commit, so this call never reaches the save for the rows
            // updated in earlier loop passes.
            if (updateEntity == null)
                return new Response<bool>(false, new List<string>
                    {string.Format(Messages.Errors.NotFoundObject, "شناسه جزئیات درخواست کالا" + item.PkfCrmRequestGoodDetail.ToString())});

            updateEntity.amountFinal1 = item.amountFinal1;
            updateEntity.amountFinal2 = item.amountFinal2;
            
            _context.CrmRequestGoodDetails.Update(updateEntity);
        }

        // The header is looked up only after all details are found, so a missing header is
        // reported only when every detail matched.
        var updateHeaderEntity = await _context.CrmRequestGoods.GetAll
            .FirstOrDefaultAsync(r => r.PkfCrmRequestGood == request.PkfCrmRequestGood);
        if (updateHeaderEntity == null)
            return new Response<bool>(false, new List<string>
                {string.Format(Messages.Errors.NotFoundObject, " درخواست کالا با شناسه " + request.PkfCrmRequestGood)});
        updateHeaderEntity.FkfContactEditor = request.GetFkfContactEditor();
        // The edit date is kept twice: EditDate holds the Persian calendar string and EditDateM
        // the Gregorian value.
        updateHeaderEntity.EditDate = await dateTimeProvider.GetCurrentDatePersianAsync();
        updateHeaderEntity.EditDateM = await dateTimeProvider.GetCurrentDateAsync();


        // A single commit saves the detail updates and the header stamp together.
        await _context.Commit(cancellationToken);
        // The variable is set only after the save succeeds. FkfWorkFlowInstance is nullable, and
        // .Value throws InvalidOperationException when the header has no workflow instance.
        await workflowInstanceService.SetVariableAsync(updateHeaderEntity.FkfWorkFlowInstance.Value,
            "IsFinalAmountSet", true, true);
        return new Response<bool>(true);
    }
}
