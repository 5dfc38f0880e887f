using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.ActivityStatus;
using CrmWebApi.Application.Common.Interfaces.ActivityStatus;
using MediatR;

namespace CrmWebApi.Application.Features.Activity.Queries
{
    /// <summary>
    /// Wraps the status criteria DTO. The reply wraps a status response DTO, not a bare value.
    /// </summary>
    public record ActivityStatusQuery(ActivityStatusDTO ActStatus) : IRequest<Response<ActivityStatusResponseDto>>;

    public class ActivityStatusQueryHandler : IRequestHandler<ActivityStatusQuery, Response<ActivityStatusResponseDto>>
    {
        private readonly IActivityStatusService _activityStatuService;

        /// <summary>
        /// The status service is supplied by dependency injection and kept for answering status
        /// queries.
        /// </summary>
        public ActivityStatusQueryHandler(IActivityStatusService activityStatusService)
        {
            _activityStatuService = activityStatusService;
        }
        public async Task<Response<ActivityStatusResponseDto>> Handle(ActivityStatusQuery request, CancellationToken cancellationToken)
        {
            return default!;
        }
    }
}
