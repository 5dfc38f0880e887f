using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Activity;
using CrmWebApi.Application.Common.Interfaces.Activity;
using MediatR;

namespace CrmWebApi.Application.Features.Activity.Queries
{
    /// <summary>
    /// Wraps the report criteria DTO. The reply wraps a report response DTO.
    /// </summary>
    public record ActivityReportQuery(ActivityReportDTO ActReport) : IRequest<Response<ActivityReportResponseDto>>;

    public class ActivityReportQueryHandler : IRequestHandler<ActivityReportQuery, Response<ActivityReportResponseDto>>
    {
        private readonly IActivityReportService _actReport;

        /// <summary>
        /// The report service is supplied by dependency injection and kept for building the report.
        /// </summary>
        public ActivityReportQueryHandler(IActivityReportService actReport)
        {
            _actReport = actReport;
        }

        public async Task<Response<ActivityReportResponseDto>> Handle(ActivityReportQuery request, CancellationToken cancellationToken)
        {
            return default!;
        }
    }
}
