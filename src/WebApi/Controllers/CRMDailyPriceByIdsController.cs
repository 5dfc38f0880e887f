using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMDailyPriceByIdsController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<CRMDailyPriceByIdQueryDto>> CRMDailyPriceById([FromQuery] CRMDailyPriceByIdQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<CRMDailyPriceByIdQueryDto>> CRMDailyPriceByIdLight([FromQuery] CRMDailyPriceByIdLightQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<CurrentCRMDailyPriceQueryDto>> CurrentCRMDailyPrice()
        => await Mediator.Send(new CurrentCRMDailyPriceQuery());
}
