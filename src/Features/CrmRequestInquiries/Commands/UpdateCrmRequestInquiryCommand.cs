/*
 * Edits a request inquiry and rebuilds its proforma if one is linked. The handler returns a failed
 * Response, without throwing, for a negative usance, a store or contact of 0, no details, or any
 * Amount1 of 0 or less. It then loads the inquiry with its details and copies the header fields
 * and edit stamps. Every stored detail is deleted and one new row is inserted per command detail
 * before the changes are committed. If the inquiry had a proforma, the old one is deleted,
 * CreateProformaFromRequestInquiryCommand builds a new one, its id is written to the workflow
 * variable "pkfProforma", and the inquiry is reloaded to store that id.
 */
using MediatR;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using RavandEngine.Application.Interfaces;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Commands;

/// <summary>
/// The edit user and employee ids are not properties. The caller sets them with SetFkfEditUser and
/// SetFkfEmployee after the command is built.
/// </summary>
public class UpdateCrmRequestInquiryCommand : IRequest<Response<int>>
{
    /// <summary>
    /// Makes sure Details is never null for a command built without arguments, so the Count check
    /// in Handle does not fail on it.
    /// </summary>
    public UpdateCrmRequestInquiryCommand()
    {
        Details = new List<UpdateCrmRequestInquiryDetailDto>();
    }

    public UpdateCrmRequestInquiryCommand(int PkfCrmRequestInquiry, int? FkfContact, int? FkfProject, string PayoffDate, string PayoffDateSupplier, bool IsLegal, bool IsLegalSupplier, string Memo, string MemoSupplier, string Address, int FkfStatus, int FkfCreateUser, int Usance, int UsanceSupplier, int? DeliveryMethodBaseInfo, bool Weight, bool WeightSupplier, int FkfTreaterSupplier, string CrmRequestInquiryDate, int FkfStore, List<UpdateCrmRequestInquiryDetailDto> Details)
    {
        this.PkfCrmRequestInquiry = PkfCrmRequestInquiry;
        this.FkfContact = FkfContact;
        this.FkfProject = FkfProject;
        this.PayoffDate = PayoffDate;
        this.PayoffDateSupplier = PayoffDateSupplier;
        this.IsLegal = IsLegal;
        this.IsLegalSupplier = IsLegalSupplier;
        this.Memo = Memo;
        this.MemoSupplier = MemoSupplier;
        this.Address = Address;
        this.Usance = Usance;
        this.UsanceSupplier = UsanceSupplier;
        this.DeliveryMethodBaseInfo = DeliveryMethodBaseInfo;
        this.Weight = Weight;
        this.WeightSupplier = WeightSupplier;
        this.FkfTreaterSupplier = FkfTreaterSupplier;
        this.CrmRequestInquiryDate = CrmRequestInquiryDate;
        this.FkfStore = FkfStore;
        this.Details = Details;
    }

    public int PkfCrmRequestInquiry { get; set; }
    public int? FkfContact { get; set; }
    public int? FkfProject { get; set; }
    public string PayoffDate { get; set; }
    public string PayoffDateSupplier { get; set; }
    public bool IsLegal { get; set; }
    public bool IsLegalSupplier { get; set; }
    public string Memo { get; set; }
    public string MemoSupplier { get; set; }
    public string Address { get; set; }

    /// <summary>
    /// Written to the inquiry's FkfEditUser. It is also passed as pkfContact to the proforma
    /// command, where null becomes 0.
    /// </summary>
    private int? fkfEditUser;
    public int? GetFkfEditUser() 
    {
        return fkfEditUser;
    }
    public void SetFkfEditUser(int? value)
    {
        fkfEditUser = value;
    }

    /// <summary>
    /// Forwarded to the proforma command as pkfEmployee when a proforma is rebuilt.
    /// </summary>
    private int fkfEmployee;
    public int GetFkfEmployee()
    {
        return fkfEmployee;
    }
    public void SetFkfEmployee(int value)
    {
        fkfEmployee = value;
    }

    public int Usance { get; set; }
    public int UsanceSupplier { get; set; }
    public int? DeliveryMethodBaseInfo { get; set; }
    public bool Weight { get; set; }
    public bool WeightSupplier { get; set; }
    public int FkfTreaterSupplier { get; set; }

    public string CrmRequestInquiryDate { get; set; }
    public int FkfStore { get; set; }

    public List<UpdateCrmRequestInquiryDetailDto> Details { get; set; } = new List<UpdateCrmRequestInquiryDetailDto>();
}

public class UpdateCrmRequestInquiryCommandHandler : IRequestHandler<UpdateCrmRequestInquiryCommand, Response<int>>
{
    private readonly ISender _mediator;
    private readonly ISylerioUnitOfWork _context;
    private readonly IWorkflowInstanceService workflowInstanceService;
    private readonly IProformaService proformaService;
    private readonly IDateTimeProvider dateTimeProvider;

    public UpdateCrmRequestInquiryCommandHandler(ISylerioUnitOfWork context, IWorkflowInstanceService workflowInstanceService, IProformaService proformaService, IDateTimeProvider dateTimeProvider, ISender mediator)
    {
        _context = context;
        this.workflowInstanceService = workflowInstanceService;
        this.proformaService = proformaService;
        this.dateTimeProvider = dateTimeProvider;
        _mediator = mediator;
    }

    public async Task<Response<int>> Handle(UpdateCrmRequestInquiryCommand request, CancellationToken cancellationToken)
    {
        if (request.Usance < 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.GreaterThanZero, " مدت سررسید ") });

        if (request.UsanceSupplier < 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.GreaterThanZero, "  مدت سررسید تامین کننده ") });

        // A null FkfContact passes the contact check, because null == 0 is false. Only an explicit
        // 0 is rejected.
        if (request.FkfStore == 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.NotFoundObject, " انبار با شناسه " + request.FkfStore) });

        if (request.FkfContact == 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.NotFoundObject, " مخاطب با شناسه " + request.FkfContact) });

        if (request.Details.Count == 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.AtLeastMustHaveOneDetail, " درخواست استعلام واسطه ای ") });

        // Only Amount1 is checked here. BuyFee and FinalFee matter only when a proforma is
        // regenerated, and are checked below once the inquiry shows a linked proforma.
        if (request.Details.Count(r => r.Amount1 <= 0) > 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.GreaterThanZero, " مقدار واحد اصلی ") });

        // Details are included so that the stored lines are tracked and can be deleted one by one
        // below.
        var inquiry = await _context.CrmRequestInquiries.GetAll.Include(i => i.Details).FirstOrDefaultAsync(i => i.PkfCrmRequestInquiry == request.PkfCrmRequestInquiry, cancellationToken);
        if (inquiry == null)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.NotFoundObject, request.PkfCrmRequestInquiry) });
        // These fee checks run before any field is changed, so a bad fee leaves the inquiry
        // untouched. If they were dropped, the create handler's own 0.001 fee checks would throw
        // after the new details were already committed.
        if (inquiry.FkfProforma > 0 && request.Details.Any(r => r.BuyFee <= 0.001))
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.GreaterThanZero, " مبلغ خرید ") });
        if (inquiry.FkfProforma > 0 && request.Details.Any(r => r.FinalFee <= 0.001))
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.GreaterThanZero, " مبلغ نهایی ") });

        inquiry.FkfContact = request.FkfContact;
        inquiry.FkfProject = request.FkfProject;
        inquiry.PayoffDate = request.PayoffDate;
        inquiry.PayoffDateSupplier = request.PayoffDateSupplier;
        inquiry.IsLegal = request.IsLegal;
        inquiry.IsLegalSupplier = request.IsLegalSupplier;
        inquiry.Memo = request.Memo;
        inquiry.MemoSupplier = request.MemoSupplier;
        inquiry.Address = request.Address;
        inquiry.FkfEditUser = request.GetFkfEditUser();
        // Two edit stamps are set: EditDate from GetCurrentDatePersianAsync and EditDateM from
        // GetCurrentDateAsync.
        inquiry.EditDate = await dateTimeProvider.GetCurrentDatePersianAsync();
        inquiry.EditDateM = await dateTimeProvider.GetCurrentDateAsync();
        inquiry.Usance = request.Usance;
        inquiry.UsanceSupplier = request.UsanceSupplier;
        inquiry.Weight = request.Weight;
        inquiry.WeightSupplier = request.WeightSupplier;
        inquiry.FkfTreaterSupplier = request.FkfTreaterSupplier;
        inquiry.CrmRequestInquiryDate = request.CrmRequestInquiryDate;
        inquiry.FkfStore = request.FkfStore;
        inquiry.DeliveryMethodBaseInfo = request.DeliveryMethodBaseInfo;
        
        // Details are replaced, not matched. PkfCrmRequestInquiryDetail from the DTO is never
        // copied, so every saved line gets a new key even if it did not change.
        foreach (var item in inquiry.Details)
        {
            _context.CrmRequestInquiryDetails.Delete(item);
        }
        foreach (var detailDto in request.Details)
        {
            CrmRequestInquiryDetail detail = new()
            {
                FkfCrmRequestInquiry = inquiry.PkfCrmRequestInquiry,
                FkfGoods = detailDto.FkfGoods,
                Amount1 = detailDto.Amount1,
                Amount2 = detailDto.Amount2,
                RequestedFee = detailDto.RequestedFee,
                BuyFee = detailDto.BuyFee,
                FinalFee = detailDto.FinalFee,
                CalcBase = detailDto.CalcBase,
                CalcBaseSupplier = detailDto.CalcBaseSupplier,
                Memo = detailDto.Memo,
            };
            _context.CrmRequestInquiryDetails.Insert(detail);
        }
        // Commits before any proforma work, so the edited header and lines are stored before the
        // create command loads the inquiry by id.
        await _context.Commit(cancellationToken);
        var newFkfProforma = 0;
        // Only an inquiry that already has a proforma (FkfProforma > 0) gets a new one. Otherwise
        // newFkfProforma stays 0.
        if (inquiry.FkfProforma > 0)
        {
            // The old proforma is deleted by its id before the replacement is created, so the two
            // proformas are never linked at the same time.
            proformaService.Delete(inquiry.FkfProforma ?? 0);
            var proformaInquiryCmd = new CreateProformaFromRequestInquiryCommand();
            proformaInquiryCmd.SetpkfContact(request.GetFkfEditUser() ?? 0);
            proformaInquiryCmd.SetpkfEmployee(request.GetFkfEmployee());
            proformaInquiryCmd.FkfWorkflowInstance = inquiry.FkfWorkflowInstance ?? 0;
            proformaInquiryCmd.PkfRequestInquiry = inquiry.PkfCrmRequestInquiry;

            // The create handler sets FkfProforma on the inquiry and commits on its own. Its Data
            // is the new proforma id.
            var proformaResponse = await _mediator.Send(proformaInquiryCmd);
            newFkfProforma = proformaResponse.Data;

            // Keeps the workflow instance's "pkfProforma" variable pointing at the new id. With no
            // workflow instance, 0 is passed as the instance id.
            await workflowInstanceService.SetVariableAsync(inquiry.FkfWorkflowInstance ?? 0, "pkfProforma", newFkfProforma);
        }

        // Reloads the inquiry and writes newFkfProforma. For example, an inquiry linked to
        // proforma 57 whose replacement gets id 90 ends with FkfProforma 90 and workflow variable
        // 90. An inquiry with no proforma has 0 written.
        var reloadedInquiry = await _context.CrmRequestInquiries.GetAll.Include(i => i.Details).FirstOrDefaultAsync(i => i.PkfCrmRequestInquiry == request.PkfCrmRequestInquiry, cancellationToken);
        reloadedInquiry.FkfProforma = newFkfProforma;
        await _context.Commit(cancellationToken);

        // Returns the inquiry id, not the proforma id, whether or not a proforma was rebuilt.
        return new Response<int>(inquiry.PkfCrmRequestInquiry);
    }
}

/// <summary>
/// Describes one inquiry line in the update command. Amounts are decimal and fees are double.
/// Amount1 must be above 0, and when a proforma is linked, BuyFee and FinalFee must be above 0.001.
/// </summary>
public class UpdateCrmRequestInquiryDetailDto
{
    public UpdateCrmRequestInquiryDetailDto()
    {
    }

    public UpdateCrmRequestInquiryDetailDto(int PkfCrmRequestInquiryDetail, int FkfGoods, decimal Amount1, decimal Amount2, int CalcBase, int CalcBaseSupplier, double RequestedFee, double BuyFee, double FinalFee, string Memo)
    {
        this.PkfCrmRequestInquiryDetail = PkfCrmRequestInquiryDetail;
        this.FkfGoods = FkfGoods;
        this.Amount1 = Amount1;
        this.Amount2 = Amount2;
        this.CalcBase = CalcBase;
        this.CalcBaseSupplier = CalcBaseSupplier;
        this.RequestedFee = RequestedFee;
        this.BuyFee = BuyFee;
        this.FinalFee = FinalFee;
        this.Memo = Memo;
    }

    public int PkfCrmRequestInquiryDetail { get; set; }
    public int FkfGoods { get; set; }
    public decimal Amount1 { get; set; }
    public decimal Amount2 { get; set; }
    public int CalcBase { get; set; }
    public int CalcBaseSupplier { get; set; }
    public double RequestedFee { get; set; }
    public double BuyFee { get; set; }
    public double FinalFee { get; set; }
    public string Memo { get; set; }
}
