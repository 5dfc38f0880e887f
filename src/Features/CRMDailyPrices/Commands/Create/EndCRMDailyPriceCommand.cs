/*
 * Ends a daily price list immediately: the handler loads the list by key and refuses it when its
 * stored end date and time already lie before the provider's current Persian date and "HH:mm"
 * time. Otherwise it moves the end to now and stamps the edit fields before committing. The
 * command carries only the key plus an edit user that the caller sets through SetEditUser.
 * Failures, including any thrown exception, come back as an unsuccessful Response<bool> with
 * messages.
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

public class EndCRMDailyPriceCommand : IRequest<Response<bool>>
{
    /// <summary>
    /// Kept in a private field behind accessor methods instead of a property, so it holds whatever
    /// the caller passed to SetEditUser, or null if nothing was set; the handler copies it onto the
    /// entity's EditUser.
    /// </summary>
    private int? editUser;
    public int PkfCRMDailyPrice { get; set; } 

    public int? GetEditUser()
    {
        return editUser;
    }

    public void SetEditUser(int? value)
    {
        editUser = value;
    }
}

public class EndCRMDailyPriceCommandHandler : BaseRequestHandler<
EndCRMDailyPriceCommand, Response<bool>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;
    public EndCRMDailyPriceCommandHandler(
        ISylerioUnitOfWork unitOfWork,
        IMapper mapper,
        IDateTimeProvider dateTimeProvider) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
    }

    protected override async Task<Response<bool>> HandleRequestAsync(
        EndCRMDailyPriceCommand input,
        CancellationToken cancellationToken)
    {
        Response<bool> response;
        try
        {
            // One date and time are fetched and reused for the expiry check, the new end and the
            // edit stamp, so all three agree.
            var currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
            var currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");

            var currentItem = await _unitOfWork.CRMDailyPrices.GetAll.FirstOrDefaultAsync(r => r.PkfCRMDailyPrice == input.PkfCRMDailyPrice);
            if (currentItem == null)
                return new Response<bool>(isSuccess: false, new List<string> { string.Format(Resources.Messages.Errors.NotFoundObject, "لیست قیمت روزانه") });
            // Date and time are joined with a space and compared as text, which orders correctly
            // only when both sides share one zero-padded layout; with "HH:mm", "09:05" sorts
            // before "14:30". An end equal to now passes, so a list can still be ended in the very
            // minute it was due to expire.
            if (string.Compare(currentItem.ValidityToDate + " " + currentItem.ValidityToTime, currentDate + " " + currentTime) < 0)
                return new Response<bool>(isSuccess: false, new List<string> { string.Format(Resources.Messages.Errors.XMustBeGreaterThanY, "تاریخ و زمان پایان", "تاریخ و زمان جاری") });

            currentItem.ValidityToDate = currentDate;
            currentItem.ValidityToTime = currentTime;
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
