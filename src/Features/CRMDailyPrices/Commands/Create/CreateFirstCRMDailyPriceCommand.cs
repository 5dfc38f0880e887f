/*
 * Creates a bare daily price list header with no detail rows, for use when no list exists yet. It
 * takes the next serial (1111 on an empty table) and stamps the current Persian date and "HH:mm"
 * time. Year and creator are set from the request's accessor methods. It commits once, with no
 * explicit transaction, and returns the store-assigned key; any exception becomes a failed
 * response with Data 0.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMDailyPrices;
using CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails;
using CrmWebApi.Application.Common.Extensions;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;
public class FirstCRMDailyPriceCreateCommandHandler : BaseRequestHandler<CreateFirstCRMDailyPriceCommandDto, Response<int>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;


    public FirstCRMDailyPriceCreateCommandHandler(ISadraUnitOfWork unitOfWork, IMapper mapper, IDateTimeProvider dateTimeProvider) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
    }
    protected override async Task<Response<int>> HandleRequestAsync(CreateFirstCRMDailyPriceCommandDto input, CancellationToken cancellationToken)
    {
        Response<int> result = new();
        try
        {
            var currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
            var currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");
            List<string> errorList = new List<string>();

            if (errorList.Count > 0)
                return new Response<int>(0, errorList);

            var Maxserial = 0;
            if (_unitOfWork.CRMDailyPrices.GetAll.Count() > 0)
                Maxserial = await _unitOfWork.CRMDailyPrices.GetAll.MaxAsync(r => r.Serial);
            else
                Maxserial = 1110;

            // Version and start fields are empty strings unless set, and the end fields start as
            // null!; the duplicate handler sets none of them before sending this request.
            var entity = _mapper.Map<CRMDailyPrice>(input);
            entity.Serial = Maxserial + 1;
            entity.CreateDate = currentDate;
            entity.CreateTime = currentTime;
            // Year and creator are set explicitly from the accessor methods after mapping, so they
            // hold the request's values whatever the mapping produced.
            entity.AccYear = input.GetAccYear();
            entity.CreateUser = input.GetPkfContact();
            _unitOfWork.CRMDailyPrices.Insert(entity);
            // The single commit assigns the key that is read into Data just below.
            await _unitOfWork.Commit(cancellationToken, false, false);

            result.Data = entity.PkfCRMDailyPrice;
           
        }
        catch (Exception ex)
        {
            return new Response<int>(0, new List<string> { ex.Message });
        }
        return result;
    }
}
/// <summary>
/// Request for the create-first handler: public header fields, plus contact and year held in
/// private fields behind get/set methods.
/// </summary>
public class CreateFirstCRMDailyPriceCommandDto : CreateAuditableDto, IMapFrom<CRMDailyPrice>, IRequest<Response<int>>
{   
    private int pkfContact;
    private int accYear;

    public int GetPkfContact()
    {
        return pkfContact;
    }

    public void SetPkfContact(int value)
    {
        pkfContact = value;
    }
    public string Version { get; set; } = string.Empty;
    public string ValidityFromDate { get; set; } = string.Empty;
    public string ValidityFromTime { get; set; } = string.Empty;
    public string ValidityToDate { get; set; } = null!;
    public string ValidityToTime { get; set; } = null!;

    public int GetAccYear()
    {
        return accYear;
    }

    public void SetAccYear(int value)
    {
        accYear = value;
    }
}
