using CrmWebApi.Application.Features.CRMDailyPriceByActives.Queries;
using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMDailyPriceByActivesController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<CurrentCRMDailyPriceQueryDto>> CRMDailyPriceByActive()
        => await Mediator.Send(new CRMDailyPriceByActiveQuery());
}
