/*
 * Rule checks for proformas and finance, plus one detail fetched for editing. Each query is bound
 * from the query string and sent to the mediator. Only GetDetailForEdit adds the AccYear header's
 * value, which is 0 when the header is absent.
 */
using CrmWebApi.Application.Features.CheckRuleForProformas.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CheckRuleForProformasController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<CheckRuleForProformaQueryDto>> CheckRuleForProforma([FromQuery] CheckRuleForProformaQuery query)
        => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<CheckExistancyRuleQueryDto>> CheckExistancyRule([FromQuery] CheckExistancyRuleQuery query)
        => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<GetCRMDailyPriceDetailByIdQueryDto>> GetDetailForEdit([FromQuery] GetDetailForEditQuery query)
    {
        query.SetAccYear(AccYear);
        return await Mediator.Send(query);
    }

    [HttpGet]
    public async Task<Response<CheckRuleForFinanceQueryDto>> CheckRuleForFinance([FromQuery] CheckRuleForFinanceQuery query)
        => await Mediator.Send(query);
}
