/*
 * Handles the MediatR command that creates a CRM request inquiry with its detail lines and starts
 * a workflow for it. Handle first validates the request: most bad input returns a Response<int>
 * with an error message, but a missing due term throws ApplicationException. It then maps the
 * command to an entity, gives it the next serial, stamps dates and user data, and saves it through
 * the unit of work before adding the details. After looking up the contact through the mediator,
 * it starts the workflow and stores the returned instance id on the saved inquiry, committing
 * three times in all.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.WorkflowRuntimes;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.WorkflowRuntimes;
using CrmWebApi.Application.Features.CRMContact.Queries;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources.Messages;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Commands;

public class
    CreateCrmRequestInquiryCommandHandler : IRequestHandler<CreateCrmRequestInquiryCommand,
        Response<int>>
{
    private readonly IMapper _mapper;
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider dateTimeProvider;
    private readonly IWorkflowRuntimeService workflowRuntimeService;
    private readonly ISender mediator;

    public CreateCrmRequestInquiryCommandHandler(ISadraUnitOfWork context, IMapper mapper, IDateTimeProvider dateTimeProvider, 
        IWorkflowRuntimeService workflowRuntimeService, ISender mediator)
    {
        _unitOfWork = context;
        _mapper = mapper;
        this.dateTimeProvider = dateTimeProvider;
        this.workflowRuntimeService = workflowRuntimeService;
        this.mediator = mediator;
    }

    public async Task<Response<int>> Handle(CreateCrmRequestInquiryCommand request, CancellationToken cancellationToken)
    {
        #region validate Data
      
        // Each check here returns a Response carrying 0 and a single error message instead of
        // throwing.
        if (request.Usance < 0)
            return new Response<int>(0,
                new List<string>(1)
                {
                    string.Format(Errors.GreaterThanZero," مدت سررسید ")  
                });

        if (request.UsanceSupplier < 0)
            return new Response<int>(0,
                new List<string>(1)
                {
                    string.Format(Errors.GreaterThanZero,"  مدت سررسید تامین کننده ")  
                });

        if (request.FkfStore == 0)
            return new Response<int>(0,
                new List<string>(1)
                {
                    string.Format(Errors.NotFoundObject, " انبار با شناسه " + request.FkfStore),
                });
        if (request.FkfContact == 0)
            return new Response<int>(0,
                new List<string>(1)
                {
                    string.Format(Errors.NotFoundObject, " مخاطب با شناسه " + request.FkfContact),
                });

        if (request.Details == null || request.Details.Count == 0)
            return new Response<int>(0,
                new List<string>(1)
                {
                    string.Format(Errors.AtLeastMustHaveOneDetail, " درخواست استعلام واسطه ای ")
                });

        // One detail with Amount1 zero or negative is enough to reject the whole request.
        if (request.Details.Count(r => r.Amount1 <= 0) > 0)
            return new Response<int>(0,
                new List<string>(1)
                {
                    string.Format(Errors.GreaterThanZero, " مقدار واحد اصلی ")
                });

        // A due term is required: a nonzero Usance, the Weight flag, or a PayoffDate. For example,
        // Usance 0 with Weight false and an empty PayoffDate throws rather than returning an error
        // response.
        if (request.Usance == 0 && !request.Weight && string.IsNullOrEmpty(request.PayoffDate))
            throw new ApplicationException(string.Format(Errors.IsRequired, "مدت سررسید یا تاریخ سررسید یا وزن پول"));

        // The same rule applies to the supplier's terms, checked separately.
        if (request.UsanceSupplier == 0 && !request.WeightSupplier && string.IsNullOrEmpty(request.PayoffDateSupplier))
            throw new ApplicationException(string.Format(Errors.IsRequired, "مدت سررسید تامین کننده یا تاریخ سررسید تامین کننده یا وزن پول تامین کننده"));

        #endregion

        var entity = _mapper.Map<CrmRequestInquiry>(request);
        int maxSerial = 0;
        // Serials continue from the highest stored value, so a maximum of 1200 gives 1201. With no
        // rows, the base 1110 makes the first serial 1111.
        if (_unitOfWork.CrmRequestInquiries.GetAll.Count() > 0)
           maxSerial = await  _unitOfWork.CrmRequestInquiries.GetAll.MaxAsync(r => r.Serial);
        else maxSerial = 1110;

        entity.Serial = maxSerial + 1;
        entity.CreateDate = await dateTimeProvider.GetCurrentDatePersianAsync();
        entity.CreateDateM = await dateTimeProvider.GetCurrentDateAsync();
        entity.CrmRequestInquiryDate = request.CrmRequestInquiryDate;
        entity.FkfCreateUser = request.GetFkfCreateUser();
        entity.AccYear = request.GetAccYear();
        // Taken from the request for now; it is replaced further down by the id of the workflow
        // started for this inquiry.
        entity.FkfWorkflowInstance = request.GetFkfWorkflowInstance();
        entity.FkfStatus = 1;
        
        _unitOfWork.CrmRequestInquiries.Insert(entity);
        // The header is committed first so its key is available as the detail rows' foreign key.
        await _unitOfWork.Commit(cancellationToken);
        if (request.Details != null)
        {
            foreach (var detailDto in request.Details)
            {
                var detail = _mapper.Map<CrmRequestInquiryDetail>(detailDto);
                detail.FkfCrmRequestInquiry = entity.PkfCrmRequestInquiry;
                // Each detail is linked by key, added to the header's collection and inserted
                // through its own repository; the next commit saves them all.
                entity.Details.Add(detail);
                _unitOfWork.CrmRequestInquiryDetails.Insert(detail);
            }
        }
        await  _unitOfWork.Commit(cancellationToken);
        
        // A failed contact lookup is not fatal: the name stays empty and the treater stays null,
        // so the workflow title simply lacks the name.
        var contactQuery = new CRMContactGetByIdQuery(request.FkfContact.GetValueOrDefault());
        var contactData = await mediator.Send(contactQuery);
        string contactName = "";
        int? fkfTreater = null;
        if (contactData is { Succeeded: true, Data: not null })
        {
            contactName = contactData.Data.Name + " " + contactData.Data.Family;
            fkfTreater = contactData.Data.FkfTreater;
        }
        
        
        // The title joins fixed text, the contact name and the serial; the creator, employee,
        // legal flag and requested definition id are passed as given.
        var workflowInstanceId = await workflowRuntimeService.RunWorkflowDefinitionForRequestInquiry(new RunWorkflowDefinitionForRequestInquiryInputDto()
        {
            FkfContact = request.FkfContact.GetValueOrDefault(),
            FkfTreater = fkfTreater,
            isLegal = request.IsLegal,
            pkfContactAdmin = request.GetFkfCreateUser(),
            PkfCrmRequestInquiry = entity.PkfCrmRequestInquiry,
            Title = "درخواست استعلام " + contactName +  " سریال " + entity.Serial,
            pkfEmployee = request.GetfkfEmployee(),
            serial = entity.Serial,
            expireTimeProforma = 0,
            workflowDefinitionId = request.workflowDefinitionId
        });
        
        // Reloads the saved inquiry by key, attaches the workflow instance id, and commits a third
        // time.
        var crmRequestInquiry = await _unitOfWork.CrmRequestInquiries.GetAll.FirstOrDefaultAsync(r =>
                r.PkfCrmRequestInquiry == entity.PkfCrmRequestInquiry);
        crmRequestInquiry.FkfWorkflowInstance = workflowInstanceId;
        await _unitOfWork.Commit(cancellationToken);
        // Returns the new inquiry's key, not its serial.
        return new Response<int>(entity.PkfCrmRequestInquiry);
    }
}
