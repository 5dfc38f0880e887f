using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Activity;
using CrmWebApi.Application.Common.Dtos.ActivityStatus;
using CrmWebApi.Application.Common.Interfaces.ActivityStatus;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Activity;

/// <summary>The statuses that activities take at the levels of their processes.</summary>
public class ActivityStatusService(CrmDbContext context, IDateTimeProvider dateTimeProvider) : IActivityStatusService
{
    /// <summary>
    /// Records the status in the activity's history, at the next level where one is given, and moves the activity
    /// there, to that status and (where given) to the executor that the status assigns. Answers the history row's id.
    /// </summary>
    public Response<long> Save(ActivityStatusDTO actStatus, int UserID)
    {
        var activity = context.Set<ACTActivity>().Find((int)actStatus.fkfActivity);
        if (activity == null)
            return new Response<long>(string.Format(Messages.Errors.NotFoundObject, "فعالیت"));

        var history = new ACTActStatusHistory
        {
            FkfActivity = activity.PkfActivity,
            FkfLevel = actStatus.NextLevelID > 0 ? actStatus.NextLevelID : actStatus.fkfLevel,
            FkfAction = actStatus.fkfAction,
            FkfStatus = actStatus.fkfStatus,
            FkfEmployee = actStatus.fkfEmployee > 0 ? actStatus.fkfEmployee : activity.FkfExecutor,
            FkfUser = UserID,
            FldDateTime = string.IsNullOrEmpty(actStatus.fldDateTime)
                ? $"{dateTimeProvider.ToPersianDate(DateTime.Now)} {DateTime.Now:HH:mm}" : actStatus.fldDateTime,
            Memo = actStatus.Memo
        };
        context.Add(history);
        activity.FkfProcessLevel = history.FkfLevel;
        activity.FkfStatus = history.FkfStatus;
        activity.FkfExecutor = history.FkfEmployee;
        context.SaveChanges();
        return new Response<long>(history.PkfActStatusHistory);
    }

    /// <summary>Whether the status is a milestone of the level; a status that the level does not have is an error.</summary>
    public Response<bool> CheckStateMilestone(ActivityStatusDTO dto)
    {
        var status = context.Set<ACTProcessLevelStatus>()
            .FirstOrDefault(s => s.FkfProcessLevel == dto.fkfLevel && s.FkfStatus == dto.fkfStatus);
        return status == null
            ? new Response<bool>(string.Format(Messages.Errors.NotFoundObject, "وضعیت مرحله"))
            : new Response<bool>(status.IsMilestone);
    }

    public Response<ProcessLevelDTO> getNextLevel(int LevelID) => throw new NotSupportedException();

    public Response<List<CustomEventDTO>> getCustomEvent(int LevelID) => throw new NotSupportedException();
}
