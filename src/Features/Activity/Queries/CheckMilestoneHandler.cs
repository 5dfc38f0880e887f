/*
 * Asks IActivityStatusService whether a proposed activity status passes its milestone check and
 * returns the service's response unchanged.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.ActivityStatus;
using CrmWebApi.Application.Common.Interfaces.ActivityStatus;
using MediatR;

namespace CrmWebApi.Application.Features.Activity.Queries
{
    public record CheckMilestoneQuery(ActivityStatusDTO Model) : IRequest<Response<bool>>;

    public class CheckMilestoneHandler : IRequestHandler<CheckMilestoneQuery, Response<bool>>
    {
        private readonly IActivityStatusService _activityStatusService;

        public CheckMilestoneHandler(IActivityStatusService activityStatusService)
        {
            _activityStatusService = activityStatusService;
        }

        /// <summary>
        /// The check runs synchronously on the calling thread, and Task.FromResult only wraps its
        /// result, so no asynchronous work happens here.
        /// </summary>
        public Task<Response<bool>> Handle(CheckMilestoneQuery request, CancellationToken cancellationToken)
        {
            var result = _activityStatusService.CheckStateMilestone(request.Model);
            return Task.FromResult(result);
        }
    }
}
