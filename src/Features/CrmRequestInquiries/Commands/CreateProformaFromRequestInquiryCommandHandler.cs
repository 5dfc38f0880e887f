/*
 * Turns a request inquiry into a new proforma and links the two. The handler loads the inquiry by
 * id through the mediator and throws if it has no details, or if any detail's buy or final fee is
 * 0.001 or less. It then fetches the active daily price and builds a ProformaConfigDto with one
 * proforma line per inquiry detail. The proforma service creates the proforma, and the new
 * proforma id is stored on the inquiry row and committed. The update handler below also sends this
 * command when an edited inquiry already has a linked proforma.
 */
using AutoMapper;
using MediatR;
using CrmWebApi.Application.Common.Constants.Entities;
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Features.CRMDailyPriceByActives.Queries;
using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;
using CrmWebApi.Application.Features.CrmRequestInquiries.Queries;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Models;
using Microsoft.EntityFrameworkCore;
using RavandEngine.Application.Interfaces;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Commands;

/// <summary>
/// Handle reads the workflow instance from the loaded inquiry, not from FkfWorkflowInstance.
/// Contact and employee must be set in code through the Set methods before sending, as the update
/// handler does.
/// </summary>
public record CreateProformaFromRequestInquiryCommand : IRequest<Response<int>>
{
    public int FkfWorkflowInstance { get; set; }

    public int PkfRequestInquiry { get; set; }
    private int pkfContact;
    /// <summary>
    /// The contact id is kept behind get/set methods rather than a property, so a property-based
    /// serializer or binder does not fill it from a request body.
    /// </summary>
    public int GetpkfContact()
    {
        return pkfContact;
    }
    public void SetpkfContact(int value)
    {
        pkfContact = value;
    }
    private int pkfEmployee;
    public int GetpkfEmployee()
    {
        return pkfEmployee;
    }
    public void SetpkfEmployee(int value)
    {
        pkfEmployee = value;
    }
}

public class CreateProformaFromRequestInquiryCommandHandler : IRequestHandler<CreateProformaFromRequestInquiryCommand, Response<int>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;
    private readonly IDateTimeProvider dateTimeProvider;
    private readonly IProformaService _proformaService;
    private readonly ISender _mediator;
    private readonly IWorkflowInstanceService workflowInstanceService;

    public CreateProformaFromRequestInquiryCommandHandler(IWorkflowInstanceService workflowInstanceService, ISylerioUnitOfWork context, IMapper mapper, IDateTimeProvider dateTimeProvider, IProformaService proformaService, ISender mediator)
    {
        this.workflowInstanceService = workflowInstanceService;
        this._unitOfWork = context;
        this._mapper = mapper;
        this.dateTimeProvider = dateTimeProvider;
        this._proformaService = proformaService;
        this._mediator = mediator;
    }
    /// <summary>
    /// Failures here throw ApplicationException instead of returning an error Response. A caller
    /// such as the update handler therefore gets an exception rather than a failed result.
    /// </summary>
    public async Task<Response<int>> Handle(CreateProformaFromRequestInquiryCommand request, CancellationToken cancellationToken)
    {
        var ri = new GetCrmRequestInquiryByIdQuery(request.PkfRequestInquiry);
        var inquiryResponse = await _mediator.Send(ri);
        var riResult = inquiryResponse.Data;

        // Empty details are checked first, then the two fee checks. A fee of 0.0005 counts as zero
        // because the threshold is 0.001, not 0.
        if (inquiryResponse.Data.Details == null || inquiryResponse.Data.Details.Count == 0)
            throw new ApplicationException(string.Format(Resources.Messages.Errors.AtLeastMustHaveOneDetail, " درخواست استعلام واسطه ای "));
        if (inquiryResponse.Data.Details.Where(r => r.BuyFee <= 0.001).Count() > 0)
            throw new ApplicationException(string.Format(Resources.Messages.Errors.GreaterThanZero, " مبلغ خرید "));
        if (inquiryResponse.Data.Details.Where(r => r.FinalFee <= 0.001).Count() > 0)
            throw new ApplicationException(string.Format(Resources.Messages.Errors.GreaterThanZero, " مبلغ نهایی "));

        // If the daily price query fails, returns no data, or returns an id of 0 or less, the
        // proforma is created with fkfCrmDailyPrice 0.
        var dp = new CRMDailyPriceByActiveQuery();
        var dpResult = await _mediator.Send(dp);

        // Null inquiry values fall back to defaults here. A missing delivery method becomes
        // InMemoryOfSupplier, and a missing contact, project or workflow instance becomes 0.
        var proformaInput = new ProformaConfigDto
        {
            accYear = riResult.AccYear,
            address = riResult.Address,
            deliveryMethodBaseInfo = riResult.DeliveryMethodBaseInfo ?? (int)CrmWebApi.Domain.Entities.DeliveryMethod.InMemoryOfSupplier,
            fkfContact = riResult.FkfContact ?? 0,
            fkfCrmDailyPrice = dpResult.Succeeded == true && dpResult.Data != null && dpResult.Data.PkfCRMDailyPrice > 0
                    ? dpResult.Data.PkfCRMDailyPrice
                    : 0,
            fkfProject = riResult.FkfProject ?? 0,
            fkfStore = riResult.FkfStore,
            fkfStatus = (int)ProFormaStatus.CreateProForma,
            FkfWorkflowInstance = riResult.FkfWorkflowInstance ?? 0,
            isLegal = riResult.IsLegal,
            memo = riResult.Memo,
            pkfEmployee = request.GetpkfEmployee(),
            payoffDate = riResult.PayoffDate,
            proformaDetail = new List<ProformaDetailConfigDto>(),
            pkfContactAdmin = request.GetpkfContact(),
            usance = riResult.Usance.ToString() ?? "",
            weight = riResult.Weight,
            workflowDefinitionId = riResult.workflowDefinitionId,
            proformaDate = await dateTimeProvider.GetCurrentDatePersianAsync(),
            banks = "",
        };

        // Each inquiry line's FinalFee becomes both the fee and the agreed fee, with no discount.
        // The goods id is written to both goods fields, and every line takes the store from the
        // inquiry header.
        foreach (var item in riResult.Details)
        {
            proformaInput.proformaDetail.Add(new ProformaDetailConfigDto()
            {
                amount1 = (double)item.Amount1,
                amount2 = (double)item.Amount2,
                calcBase = item.CalcBase,
                feeAgreement = item.FinalFee,
                fee = item.FinalFee,
                discountP = 0,
                discountPercent = 0.00,
                FkfGoods = item.FkfGoods,
                fkfGood = item.FkfGoods,
                FkfStore = riResult.FkfStore
            });
        }


        // Sets the workflow instance again through the DTO's setter, from the same inquiry value
        // and with the same 0 default as in the initializer.
        proformaInput.SetFkfWorkflowInstance(riResult.FkfWorkflowInstance ?? 0);

        // Item1 of the returned tuple holds the created proforma, and its pkfProforma is the new
        // id returned to the caller.
        var createResult = await _proformaService.OnlyCreateProforma(proformaInput);
        var fkfProforma = createResult.Item1.pkfProforma;

        // FirstAsync throws if the inquiry row is gone. The entity is tracked, so the Commit that
        // follows saves the new FkfProforma link.
        var riData = await _unitOfWork.CrmRequestInquiries.GetAll.FirstAsync(r => r.PkfCrmRequestInquiry == request.PkfRequestInquiry);
        riData.FkfProforma = fkfProforma;
        await _unitOfWork.Commit(cancellationToken);
        return new Response<int>(fkfProforma);
    }
}
