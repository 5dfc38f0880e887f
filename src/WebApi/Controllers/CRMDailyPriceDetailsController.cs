/*
 * Deletes a daily-price detail line. The command is read from the request body and given the
 * AccYear header's value, which is 0 if that header is missing or not a number, before it goes to
 * the mediator.
 */
using CrmWebApi.Application.Features.CRMDailyPriceDetails.Commands;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMDailyPriceDetailsController : ApiControllerBase
{
    [HttpDelete]
    public async Task<Response<bool>> DeleteDetailIfNotHasProforma([FromBody] DeleteDetailIfNotHasProformaCommand request)
    {
        request.SetAccYear(AccYear);
        return await Mediator.Send(request);
    }
}
