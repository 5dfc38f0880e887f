/*
 * Validates a request to create a daily price list with its detail rows and, if it passes, stores
 * the header and the rows in one transaction. Field and row rules run first without touching the
 * store, and every broken rule adds its own message so the caller gets all messages together. Only
 * clean input reaches the store checks: window overlaps, a repeated version, and any stored list
 * that starts or ends after the new start. Only after those pass does the handler take the next
 * serial, insert and commit the header to get its key, attach that key to each mapped row, commit
 * again and commit the transaction.
 */
using AutoMapper;
using CleanArchitecture.Application.Features;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.CRMDailyPrices;
using CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails;
using CrmWebApi.Application.Common.Extensions;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;
using Resources.Messages;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;
/// <summary>
/// Handles CreateCRMDailyPriceCommandDto and answers with the new header's key in Data, or with
/// Data 0 and a list of messages when it fails.
/// </summary>
public class CRMDailyPriceCreateCommandHandler : BaseRequestHandler<CreateCRMDailyPriceCommandDto, Response<int>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;


    public CRMDailyPriceCreateCommandHandler(ISadraUnitOfWork unitOfWork, IMapper mapper, IDateTimeProvider dateTimeProvider) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
    }
    protected override async Task<Response<int>> HandleRequestAsync(CreateCRMDailyPriceCommandDto input, CancellationToken cancellationToken)
    {
        Response<int> result = new();
        try
        {
            // Date and time are read once and reused for every comparison and every create stamp
            // below, so all checks and stamps in one call see the same moment.
            var currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
            var currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");
            List<string> errorList = new List<string>();
            if (string.IsNullOrEmpty(input.ValidityFromDate))
                errorList.Add(string.Format(Errors.IsRequired, "تاریخ شروع"));
            if (string.IsNullOrEmpty(input.ValidityFromTime))
                errorList.Add(string.Format(Errors.IsRequired, "زمان شروع"));
            // Moments are compared as joined "date time" text, so the order holds only while both
            // parts keep a fixed zero-padded layout: with "HH:mm", "09:00" sorts before "10:00",
            // but an unpadded "9:00" would sort after it.
            if (string.Compare(input.ValidityFromDate + " " + input.ValidityFromTime, currentDate + " " + currentTime) < 0)
                errorList.Add(string.Format(Errors.XMustBeGreaterThanY, "تاریخ و زمان شروع", "تاریخ و زمان جاری"));
            if (string.IsNullOrEmpty(input.ValidityToDate))
                errorList.Add(string.Format(Errors.IsRequired, "تاریخ پایان"));
            if (string.IsNullOrEmpty(input.ValidityToTime))
                errorList.Add(string.Format(Errors.IsRequired, "زمان پایان"));
            if (string.Compare(input.ValidityToDate + " " + input.ValidityToTime, currentDate + " " + currentTime) < 0)
                errorList.Add(string.Format(Errors.XMustBeGreaterThanY, "تاریخ و زمان پایان", "تاریخ و زمان جاری"));

            if (string.Compare(input.ValidityToDate + " " + input.ValidityToTime, currentDate + " " + currentTime) < 0)
                errorList.Add(string.Format(Errors.XMustBeGreaterThanY, "تاریخ و زمان پایان", "تاریخ و زمان جاری"));
            // The end may equal the start: only a strictly earlier end adds a message.
            if (string.Compare(input.ValidityToDate + " " + input.ValidityToTime, input.ValidityFromDate + " " + input.ValidityFromTime) < 0)
                errorList.Add(string.Format(Errors.XMustBeGreaterThanY, "تاریخ و زمان پایان", "تاریخ و زمان شروع"));
            // The year lives in a private field reached only through SetAccYear, so a request
            // where it was never set reads 0 and fails here.
            if (input.GetAccYear()==0)
                errorList.Add(string.Format(Errors.IsRequired, "سال مالی"));
            if (string.IsNullOrEmpty(input.Version))
                errorList.Add(string.Format(Errors.IsRequired, "نسخه"));

            // Each row rule adds its message once, however many rows break it. A row with Fee1 of
            // 0 gets two messages, this one and the one from the Fee1 <= 0 check. An empty list
            // passes every row rule, while a null list makes Any throw, and the catch turns that
            // into a failed response.
            if (input.createCrmDailyPriceDetailCommandDtos.Any(r => r.Fee1 == 0))
                errorList.Add(string.Format(Errors.IsRequired, "قیمت واحد اصلی"));
            if (input.createCrmDailyPriceDetailCommandDtos.Any(r => r.FkfProject == 0))
                errorList.Add(string.Format(Errors.IsRequired,"پروژه"));
            if (input.createCrmDailyPriceDetailCommandDtos.Any(r => r.FkfGood == 0))
                errorList.Add(string.Format(Errors.IsRequired,"کالا"));
            if (input.createCrmDailyPriceDetailCommandDtos.Any(r => r.FkfStore == 0))
                errorList.Add(string.Format(Errors.IsRequired,"انبار"));
            if (input.createCrmDailyPriceDetailCommandDtos.Any(r => r.Fee1 <= 0))
                errorList.Add(string.Format(Errors.GreaterThanZero, "مبلغ واحد اصلی"));
            // Fee2 may be zero; only a negative value fails.
            if (input.createCrmDailyPriceDetailCommandDtos.Any(r => r.Fee2 < 0))
                errorList.Add(string.Format(Errors.GreaterThanZero, "مبلغ واحد فرعی"));
       
            if (input.createCrmDailyPriceDetailCommandDtos.Any(r => r.SalableInventory <= 0))
                errorList.Add(string.Format(Errors.GreaterThanZero, "حداکثر موجودی در انبار"));

            // Returning here means the store queries below run only on input that passed every
            // field and row rule.
            if (errorList.Count > 0)
                return new Response<int>(0, errorList);

            //start check date conflict
            #region check conflict dates
            var mdlExist = await _unitOfWork.CRMDailyPrices.GetAll.Where(x => (x.ValidityFromDate + " " + x.ValidityFromTime).CompareTo(input.ValidityFromDate + " " + input.ValidityFromTime) <= 0 &&
                 (input.ValidityFromDate + " " + input.ValidityFromTime).CompareTo(x.ValidityToDate + " " + x.ValidityToTime) <= 0).FirstOrDefaultAsync();
            // The query just above looks for a stored list whose window holds the new start,
            // bounds included. A stored window ending at 12:00 conflicts with a new start at 12:00
            // on the same date. The message names that list's version.
            if (mdlExist is not null)
                errorList.Add(string.Format(Errors.DateConflictError, "شروع", mdlExist.Version));

            mdlExist = await _unitOfWork.CRMDailyPrices.GetAll.Where(x => (x.ValidityFromDate + " " + x.ValidityFromTime).CompareTo(input.ValidityToDate + " " + input.ValidityToTime) <= 0 &&
                 (input.ValidityToDate + " " + input.ValidityToTime).CompareTo(x.ValidityToDate + " " + x.ValidityToTime) <= 0).FirstOrDefaultAsync();
            // Same inclusive containment test, this time for the new end.
            if (mdlExist is not null)
                errorList.Add(string.Format(Errors.DateConflictError, "پایان", mdlExist.Version));

            mdlExist = await _unitOfWork.CRMDailyPrices.GetAll.Where(x => x.Version == input.Version).FirstOrDefaultAsync();
            // The version must not match that of any stored list.
            if (mdlExist is not null)
                errorList.Add(string.Format(Errors.XAlreadyRegistered, "نسخه"));
            #endregion
            //end check date conflict
            mdlExist = await _unitOfWork.CRMDailyPrices.GetAll.Where(x => (x.ValidityFromDate + " " + x.ValidityFromTime).CompareTo(input.ValidityFromDate + " " + input.ValidityFromTime) > 0 ||
                (x.ValidityToDate + " " + x.ValidityToTime).CompareTo(input.ValidityFromDate + " " + input.ValidityFromTime) > 0).FirstOrDefaultAsync();
            // Any stored list that starts after the new start, or ends after it, adds this
            // message. Together with the check above, the new start must therefore lie strictly
            // after the end of every stored list.
            if (mdlExist is not null)
                errorList.Add(Errors.OnlyOnePlanForFeatureCanExist);

            // Errors from the store checks are also returned together, before anything is written.
            if (errorList.Count > 0)
                return new Response<int>(0, errorList);

            var Maxserial = 0;
            // The serial continues from the highest stored one; with no stored lists, the first
            // serial is 1110 + 1 = 1111.
            if (_unitOfWork.CRMDailyPrices.GetAll.Count() > 0)
                Maxserial = await _unitOfWork.CRMDailyPrices.GetAll.MaxAsync(r => r.Serial);
            else
                Maxserial = 1110;

            // The header comes from the request itself; serial and create stamps are set on top of
            // the mapped values.
            var entity = _mapper.Map<CRMDailyPrice>(input);
            entity.Serial = Maxserial + 1;
            entity.CreateDate = currentDate;
            entity.CreateTime = currentTime;
            _unitOfWork.CRMDailyPrices.Insert(entity);
            // Committed before the rows so the store assigns PkfCRMDailyPrice, which each row
            // needs as its foreign key; both commits stand only once the transaction is committed.
            await _unitOfWork.BeginTransaction(cancellationToken);
            await _unitOfWork.Commit(cancellationToken, false, false);
            foreach (var item in input.createCrmDailyPriceDetailCommandDtos)
            {
                var entityDetail = _mapper.Map<CRMDailyPriceDetail>(item);
                // The rows take the key that the first commit assigned to the header.
                entityDetail.FkfCrmDailyPrice = entity.PkfCRMDailyPrice;
                // Rows copy whatever creator the header carries after mapping.
                entityDetail.CreateUser = entity.CreateUser;
                entityDetail.CreateDate = currentDate;
                entityDetail.CreateTime = currentTime;
           
                _unitOfWork.CRMDailyPriceDetails.Insert(entityDetail);
            }

            // Data is set before the final commits; if either of them throws, the catch returns 0
            // instead.
            result.Data = entity.PkfCRMDailyPrice;
            await _unitOfWork.Commit(cancellationToken, false, false);
            await _unitOfWork.CommitTransaction(cancellationToken);
        }
        catch (Exception ex)
        {
            // Any exception becomes a failed response carrying only the exception message, with
            // Data 0.
            return new Response<int>(0, new List<string> { ex.Message });
        }
        return result;
    }
}
/// <summary>
/// Request for the create handler: the header fields are public properties, while the accounting
/// year sits in a private field behind get/set methods.
/// </summary>
public class CreateCRMDailyPriceCommandDto : CreateAuditableDto, IMapFrom<CRMDailyPrice>, IRequest<Response<int>>
{
    public string Version { get; set; } = string.Empty;
    public string ValidityFromDate { get; set; } = string.Empty;
    public string ValidityFromTime { get; set; } = string.Empty;
    public string ValidityToDate { get; set; } = null!;
    public string ValidityToTime { get; set; } = null!;
    private int accYear;

    /// <summary>
    /// Each entry becomes one CRMDailyPriceDetail row under the new header; the property starts as
    /// null! until a caller assigns a list.
    /// </summary>
    public virtual List<CreateCrmDailyPriceDetailCommandDto> createCrmDailyPriceDetailCommandDtos { get; set; } = null!;

    public int GetAccYear()
    {
        return accYear;
    }

    public void SetAccYear(int value)
    {
        accYear = value;
    }


}
