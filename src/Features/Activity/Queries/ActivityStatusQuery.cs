/*
 * Saves an activity status through IActivityStatusService for a user id that the caller sets on
 * the query. It answers with the history row id and the current time, or with the service's
 * messages on failure.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.ActivityStatus;
using CrmWebApi.Application.Common.Interfaces.ActivityStatus;
using MediatR;

namespace CrmWebApi.Application.Features.Activity.Queries
{
    public record ActivityStatusQuery(ActivityStatusDTO ActStatus) : IRequest<Response<ActivityStatusResponseDto>>
    {
        /// <summary>
        /// UserId is not part of the positional data; it stays 0 unless SetUserId is called before
        /// the query is sent, and the handler passes it to Save as is.
        /// </summary>
        public int UserId { get; private set; }
        public void SetUserId(int userId) => UserId = userId;
    }

    public class ActivityStatusQueryHandler : IRequestHandler<ActivityStatusQuery, Response<ActivityStatusResponseDto>>
    {
        private readonly IActivityStatusService _activityStatusService;

        public ActivityStatusQueryHandler(IActivityStatusService activityStatusService)
        {
            _activityStatusService = activityStatusService;
        }
        /// <summary>
        /// Saves the status for the signed-in user; the answer's Token is the status history row's id.
        /// </summary>
        public async Task<Response<ActivityStatusResponseDto>> Handle(ActivityStatusQuery request, CancellationToken cancellationToken)
        {
            var saved = _activityStatusService.Save(request.ActStatus, request.UserId);
            return saved.Succeeded
                ? new Response<ActivityStatusResponseDto>(new ActivityStatusResponseDto(saved.Data.ToString(), DateTime.Now, string.Empty))
                : new Response<ActivityStatusResponseDto>(saved.Messages);
        }
    }
}
