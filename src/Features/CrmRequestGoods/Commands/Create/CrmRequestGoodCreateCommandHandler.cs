/*
 * Creates a goods request with its detail rows and then starts and advances a workflow for it. The
 * input is checked first, and every error is gathered so they come back together. Next a serial is
 * issued per financial year, the header and details are saved, and a workflow instance is started
 * with the new key as an input. The instance id is then saved on the header in a second commit,
 * and the first workflow activity is started and executed as the creator.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMRequestGoods;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using RavandEngine.Application.Dtos.WorkflowRuntime;
using RavandEngine.Application.Interfaces;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Features.CRMContact.Queries;

namespace CrmWebApi.Application.Features.CrmRequestGoods.Commands.Create;

public class CrmRequestGoodCreateCommandHandler : BaseRequestHandler<CreateCrmRequestGoodCommand, Response<int>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IWorkflowRuntime workflowRuntime;
    private readonly IWorkflowInstanceService workflowInstanceService; 
   private readonly IMediator mediator;



    public CrmRequestGoodCreateCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper,IDateTimeProvider dateTimeProvider,IWorkflowRuntime workflowRuntime,IWorkflowInstanceService workflowInstanceService, IMediator mediator) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
        this.workflowRuntime = workflowRuntime;
        this.workflowInstanceService = workflowInstanceService;
        this.mediator = mediator;
    }

    /// <summary>
    /// Current date and time are read once at the start, so every stamp in one request uses the
    /// same values.
    /// </summary>
    protected override async Task<Response<int>> HandleRequestAsync(CreateCrmRequestGoodCommand input, CancellationToken cancellationToken)
    {
        var currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
        var currentDateM = await _dateTimeProvider.GetCurrentDateAsync();
        var currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");

        var errorList = new List<string>();
        
        // The pattern "is not > 0" is true for null, zero and negative values.
        if (input.WorkflowDefinitionId is not > 0)
            errorList.Add(string.Format(Messages.Errors.IsRequired, "WorkflowDefinitionId"));        
        if (input.GetFkfContactCreator() == 0)
            errorList.Add(Messages.Errors.InvalidToken);
        if (input.GetAccYear() == 0)
            errorList.Add(string.Format(Messages.Errors.IsRequired, "سال مالی"));
        // These detail checks run before the empty-list check below, so an empty list reports only
        // the at-least-one-detail error.
        if (input.Details.Any(r => r.amountOrder1 < 0))
            errorList.Add(string.Format(Messages.Errors.IsRequired, "مقدار درخواستی واحد اصلی"));
        if (input.Details.Any(r => r.amountOrder2 < 0))
            errorList.Add(string.Format(Messages.Errors.InvalidValue, "مقدار درخواستی واحد فرعی"));
        if (input.Details.Any(r => r.amountOrder1 == 0 && r.amountOrder2 == 0))
            errorList.Add(string.Format(Messages.Errors.IsRequired, "مقادیر درخواستی واحد اصلی یا فرعی"));
        if (!(input.FkfTreater > 0))
        {
            errorList.Add(string.Format(Messages.Errors.IsRequired, " ذینفع "));
        }
        if (input.Details.Count == 0)
        {
            errorList.Add(string.Format(Messages.Errors.AtLeastMustHaveOneDetail, " درخواست کالا "));
        }
        if (input.FkfProject == 0)
        {
            errorList.Add(string.Format(Messages.Errors.IsRequired, "پروژه"));
        }
        if (input.FkfStore == 0)
        {
            errorList.Add(string.Format(Messages.Errors.IsRequired, "انبار"));
        }


        // The result is 0 with every collected message, and nothing has been written at this
        // point.
        if (errorList.Count > 0)
            return new Response<int>(0, errorList);

        //******** صدور سریال شماره درخواست کالا
        var newSerial = 1;
        // The serial restarts for each financial year. With existing rows whose highest serial is
        // 17, the new one is 18. With no rows for that year, it stays 1.
        if (_unitOfWork.CrmRequestGoods.GetAll.Where(x => x.AccYear == input.GetAccYear()).Count() > 0)
            newSerial = await _unitOfWork.CrmRequestGoods.GetAll
                .Where(x=>x.AccYear == input.GetAccYear())
                .MaxAsync(r => r.Serial) + 1;
        
        //******** صدور سریال شماره درخواست کالا

        var entity = _mapper.Map<CrmRequestGood>(input);
        // These header fields come from the private command fields, not from the mapper, so any
        // mapped values are overwritten.
        entity.Serial = newSerial;
        entity.AccYear = input.GetAccYear();
        entity.FkfStatus = (int)Sale_Entity.Enums.CrmRequestGoodStatus.Pending;
        entity.FkfContactCreator = input.GetFkfContactCreator();
        entity.CreateDate = currentDate;
        entity.CreateDateM = currentDateM;
        // The Persian date string is normalised with ToEngNumber, and the Gregorian RequestedDateM
        // is derived from the input string with ToMiladiDate.
        if(!string.IsNullOrEmpty(input.RequestedDate))
        {
            entity.RequestedDate = _dateTimeProvider.ToEngNumber(entity.RequestedDate);
            entity.RequestedDateM = DateOnly.FromDateTime(_dateTimeProvider.ToMiladiDate(input.RequestedDate));
        }

        _unitOfWork.CrmRequestGoods.Insert(entity);

        // Each detail is added to the header's collection and also inserted, so the first commit
        // saves them together with the header.
        foreach (var item in input.Details)
        {
            var entityDetail = _mapper.Map<CrmRequestGoodDetail>(item);
            entity.CrmRequestGoodDetails.Add(entityDetail);
            _unitOfWork.CrmRequestGoodDetails.Insert(entityDetail);
        }

        // The first commit comes before the workflow starts, so entity.PkfCrmRequestGood holds the
        // saved row's key when it is used in the title inputs and the result.
        await _unitOfWork.Commit(cancellationToken);

        // The treater's contact is used as the workflow CorrelationId. When none is found, "0" is
        // used instead.
        var crmContactTreater = await mediator.Send(new CRMContactGetByPkfTreaterQuery(input.FkfTreater), cancellationToken);
        
        //******************** workflow ***************

        var returnId = await workflowRuntime.StartWorkflowInstanceAsync(new StartWorkflowInstanceRequestDto
        {
            DefinitionId = input.WorkflowDefinitionId.GetValueOrDefault(),
            Title = $"درخواست کالا {entity.Serial}",
            StartedById = input.GetFkfContactCreator().ToString(),
            CorrelationId = crmContactTreater.Data == null ? "0" : crmContactTreater.Data.PkfContact.ToString(),
            Inputs = new Dictionary<string, object>
            {
                { "PkfCrmRequestGood", entity.PkfCrmRequestGood },
                { "CreatedBy", input.GetFkfContactCreator().ToString() },
                { "pkfEmployee", input.GetFkfEmployee().ToString() }
            }
        });
        // The saved header is re-read to record the workflow instance id, and FirstAsync throws if
        // the row is not there.
        var savedRequestGood = await _unitOfWork.CrmRequestGoods.GetAll
            .FirstAsync(r => r.PkfCrmRequestGood == entity.PkfCrmRequestGood);
        savedRequestGood.FkfWorkFlowInstance = returnId.Data;
        // A second commit is needed because the instance id is only known after the workflow has
        // started.
        await _unitOfWork.Commit(cancellationToken);
        //******************** workflow ***************
        
        var progress = await workflowInstanceService.GetProgressAsync(returnId.Data);
        // The activity with the lowest SequenceNumber in the instance's progress is taken as the
        // first step.
        var activityInstanceId =  progress.Data?.OrderBy(x => x.SequenceNumber).First().ActivityInstanceId;
        // That first activity is started and then executed at once as the creator, so the new
        // request moves past its opening step without a separate user action.
        await workflowRuntime.StartActivityAsync(new StartActivityRequestDto
        {
            ActivityInstanceId = activityInstanceId.Value,
            UserId = input.GetFkfContactCreator().ToString()
        });
        await workflowRuntime.ExecuteActivityAsync(new ExecuteActivityRequestDto
        {
            ActivityInstanceId = activityInstanceId.Value,
            UserId = input.GetFkfContactCreator().ToString()
        });


        // On success the new request's key is returned.
        return new Response<int>(entity.PkfCrmRequestGood);
    }
}

/// <summary>
/// Create input that extends the base request DTO with a workflow definition and detail rows.
/// Employee, creator and financial year sit in private fields, and the caller sets them through
/// their Set methods before sending the command.
/// </summary>
public class CreateCrmRequestGoodCommand : BaseCRMRequestGoodDto, IRequest<Response<int>>,IMapFrom<CrmRequestGood>
{
    public int? WorkflowDefinitionId { get; set; }
    public virtual List<BaseCRMRequestGoodDetailDto> Details { get; set; }
    private int fkfEmployee;
    private int fkfContactCreator;
    private int accYear;
    public int GetFkfEmployee()
    {
        return this.fkfEmployee;
    }
    public void SetFkfEmployee(int value)
    {
        fkfEmployee = value;
    }
    public int GetFkfContactCreator()
    {
        return this.fkfContactCreator;
    }
    public void SetFkfContactCreator(int value)
    {
        fkfContactCreator = value;
    }
    public int GetAccYear()
    {
        return this.accYear;
    }
    public void SetAccYear(int value)
    {
        accYear = value;
    }

}
