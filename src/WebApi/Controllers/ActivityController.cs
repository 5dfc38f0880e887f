/*
 * Activity reporting and status checks, each handed to the mediator. Only ActivityStatus is given
 * the caller's user id before sending. The report query comes from the POST body, and
 * CheckMilestone's query comes from the query string.
 */
using CrmWebApi.Application.Common.Dtos.Activity;
using CrmWebApi.Application.Common.Dtos.ActivityStatus;
using CrmWebApi.Application.Features.Activity.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class ActivityController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<ActivityReportResponseDto>> ActivityReport([FromBody] ActivityReportQuery request)
        => await Mediator.Send(request);

    [HttpPost]
    public async Task<Response<ActivityStatusResponseDto>> ActivityStatus([FromBody] ActivityStatusQuery request)
    {
        // The user id comes from the token's claim and is 0 when that claim is missing or is not a
        // number.
        request.SetUserId(UserId);
        return await Mediator.Send(request);
    }

    [HttpGet]
    public async Task<Response<bool>> CheckMilestone([FromQuery] CheckMilestoneQuery request)
        => await Mediator.Send(request);
}
