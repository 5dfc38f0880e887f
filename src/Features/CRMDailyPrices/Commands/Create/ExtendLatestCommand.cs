/*
 * Moves the end of the most recent daily price list, taken as the row with the highest key, to a
 * date and time given by the caller. The new end must not lie before the provider's current
 * Persian date and "HH:mm" time; an equal value is accepted. The edit fields are stamped with now
 * and the command's edit user. Any exception is turned into an unsuccessful Response<bool>
 * carrying its message.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;
using System.ComponentModel.DataAnnotations;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;

public class ExtendLatestCommand : IRequest<Response<bool>>
{
    private int? editUser;
    /// <summary>
    /// Expected in the same text layout as the validity fields it is written into, because the
    /// handler compares and stores it as a plain string.
    /// </summary>
    public string? ToDate { get; set; }
    public string? ToTime { get; set; }

    public int? GetEditUser()
    {
        return editUser;
    }

    public void SetEditUser(int? value)
    {
        editUser = value;
    }
}

public class ExtendLatestCommandHandler : BaseRequestHandler<
ExtendLatestCommand, Response<bool>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;
    public ExtendLatestCommandHandler(
        ISylerioUnitOfWork unitOfWork,
        IMapper mapper,
        IDateTimeProvider dateTimeProvider) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
    }

    protected override async Task<Response<bool>> HandleRequestAsync(
        ExtendLatestCommand input,
        CancellationToken cancellationToken)
    {
        Response<bool> response;
        try
        {
            var currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
            var currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");

            // The highest key, not the latest validity date, decides which list is extended; with
            // no rows at all the not-found response is returned.
            var currentItem = await _unitOfWork.CRMDailyPrices.GetAll
                .OrderByDescending(r => r.PkfCRMDailyPrice)
                .FirstOrDefaultAsync();

            if (currentItem == null)
                return new Response<bool>(isSuccess: false, new List<string> { string.Format(Resources.Messages.Errors.NotFoundObject, "لیست قیمت روزانه") });

            // A null ToDate or ToTime is concatenated as an empty string, so the compared text is
            // built only from whichever parts are present.
            if (string.Compare(input.ToDate + " " + input.ToTime, currentDate + " " + currentTime) < 0)
                return new Response<bool>(isSuccess: false, new List<string> { string.Format(Resources.Messages.Errors.XMustBeGreaterThanY, "تاریخ و زمان پایان", "تاریخ و زمان جاری") });

            currentItem.ValidityToDate = input.ToDate;
            currentItem.ValidityToTime = input.ToTime;
            currentItem.EditUser = input.GetEditUser();
            currentItem.EditDate = currentDate;
            currentItem.EditTime = currentTime;


            _unitOfWork.CRMDailyPrices.Update(currentItem);
            await _unitOfWork.Commit(cancellationToken, withDateTrace: false ,withEditUser: false);
            response = new Response<bool>(isSuccess: true);
        }
        catch (Exception ex)
        {
            response = new Response<bool>(isSuccess: false, new List<string> { ex.Message });
        }

        return response;
    }
}
