/*
 * Saves an activity report through IActivityReportService and answers with a token built from the
 * service result. The query wraps an ActivityReportDTO, and the handler copies it into an
 * ActivityReportFullDTO before saving.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Activity;
using CrmWebApi.Application.Common.Interfaces.Activity;
using MediatR;

namespace CrmWebApi.Application.Features.Activity.Queries
{
    public record ActivityReportQuery(ActivityReportDTO ActReport) : IRequest<Response<ActivityReportResponseDto>>;

    public class ActivityReportQueryHandler : IRequestHandler<ActivityReportQuery, Response<ActivityReportResponseDto>>
    {
        private readonly IActivityReportService _activityReportService;

        public ActivityReportQueryHandler(IActivityReportService activityReportService)
        {
            _activityReportService = activityReportService;
        }

        /// <summary>
        /// Saves the report; the answer's Token is the saved report's id.
        /// </summary>
        public async Task<Response<ActivityReportResponseDto>> Handle(ActivityReportQuery request, CancellationToken cancellationToken)
        {
            var report = request.ActReport;
            // Each field is copied by hand from ActivityReportDTO to ActivityReportFullDTO, so a
            // field added to either type is not passed on until it is added here; the save runs
            // synchronously.
            var saved = _activityReportService.Save(new ActivityReportFullDTO
            {
                fkfActivity = report.fkfActivity, fkfActivityStatus = report.fkfActivityStatus, fkfType = report.fkfType,
                fkfEmployee = report.fkfEmployee, DateFrom = report.DateFrom, DateTo = report.DateTo, FromTime = report.FromTime,
                ToTime = report.ToTime, Memo = report.Memo, WithCost = report.WithCost, BeAgreed = report.BeAgreed,
                Cost = report.Cost, pkfActReport = report.pkfActReport, Code = report.Code
            });
            // On success the timestamp is the server's local time and the third value is empty; on
            // failure the service's messages are returned with no data.
            return saved.Succeeded
                ? new Response<ActivityReportResponseDto>(new ActivityReportResponseDto(saved.Data.ToString(), DateTime.Now, string.Empty))
                : new Response<ActivityReportResponseDto>(saved.Messages);
        }
    }
}
