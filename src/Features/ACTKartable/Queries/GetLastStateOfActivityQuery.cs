/*
 * Reads the newest status history row of one activity, joined with its process level, process,
 * status definition and two contacts, and returns it as an ActivityStatusDetailDto or a not-found
 * error.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

public record GetLastStateOfActivityQuery(int pkfActivity) : IRequest<Response<ActivityStatusDetailDto>>;

public class GetLastStateOfActivityQueryHandler : BaseRequestHandler<GetLastStateOfActivityQuery, Response<ActivityStatusDetailDto>>
{
    private readonly ISadraUnitOfWork _unitOfWork;

    public GetLastStateOfActivityQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork)
        : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    /// <summary>
    /// The activity's latest status history row, with its level, status title, the activity's contact (its owner)
    /// and the executor that the status assigned.
    /// </summary>
    protected override async Task<Response<ActivityStatusDetailDto>> HandleRequestAsync(GetLastStateOfActivityQuery input, CancellationToken cancellationToken)
    {
        // The contact set is taken once and queried twice: once for the activity's owner and once
        // for the history row's employee.
        var contacts = _unitOfWork.CRMContact.GetAll;
        // Activity, level and process are inner joins, so a history row missing any of them is
        // dropped; status and both contacts are left joins, so a missing one does not drop the
        // row. Rows are sorted by history id descending and the first is taken, so the highest id
        // counts as the latest.
        var data = await (
                from history in _unitOfWork.ACTActStatusHistory.GetAll
                join activity in _unitOfWork.ACTActivity.GetAll on history.FkfActivity equals activity.PkfActivity
                join level in _unitOfWork.ACTProcessLevel.GetAll on history.FkfLevel equals level.PkfProcessLevel
                join process in _unitOfWork.ACTProcess.GetAll on level.FkfProcess equals process.PkfProcess
                from status in _unitOfWork.ACTProcessLevelStatus.GetAll
                    .Where(s => s.FkfProcessLevel == history.FkfLevel && s.FkfStatus == history.FkfStatus).DefaultIfEmpty()
                from contact in contacts.Where(c => c.PkfContact == activity.FkfOwner).DefaultIfEmpty()
                from executor in contacts.Where(c => c.PkfContact == history.FkfEmployee).DefaultIfEmpty()
                where history.FkfActivity == input.pkfActivity
                orderby history.PkfActStatusHistory descending
                select new ActivityStatusDetailDto(history.PkfActStatusHistory, activity.PkfActivity, level.PkfProcessLevel,
                    level.FkfProcess, history.FkfStatus, status.StatusTitle, process.ProcessTitle + " - " + level.LevelTitle,
                    level.LevelCode, history.FldDateTime, (contact.Name + " " + contact.Family).Trim(), activity.FkfOwner,
                    history.FkfEmployee, (executor.Name + " " + executor.Family).Trim(), level.WebForm, level.WebNewPage,
                    history.Memo))
            .FirstOrDefaultAsync(cancellationToken);

        // With no matching history row, the response carries the NotFoundObject message, formatted
        // with a label for activity status, instead of data.
        return data == null
            ? new Response<ActivityStatusDetailDto>(string.Format(Resources.Messages.Errors.NotFoundObject, "وضعیت فعالیت"))
            : new Response<ActivityStatusDetailDto>(data);
    }
}
