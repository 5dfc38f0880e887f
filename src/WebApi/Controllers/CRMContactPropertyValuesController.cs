/*
 * Updates and reads contact property values. The update wraps the posted dto together with the
 * caller's identity name into a command, and the reads bind their queries from the query string.
 */
using CrmWebApi.Application.Features.CRMContactPropertyValues.Commands.Update;
using CrmWebApi.Application.Features.CRMContactPropertyValues.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMContactPropertyValuesController : ApiControllerBase
{
    [HttpPut]
    public async Task<Response<int>> CRMContactPropertyValueUpdate(CRMContactPropertyValueUpdateDto dto)
        => await Mediator.Send(new CRMContactPropertyValueUpdateCommand(dto, User.Identity?.Name));

    [HttpGet]
    public async Task<Response<List<CRMContactPropertyValueGetDto>>> CRMContactPropertyValueGetByContact([FromQuery] CRMContactPropertyValueGetByContactQuery query)
        => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<CRMContactPropertyValueGetDto>> CRMContactPropertyValueGet([FromQuery] CRMContactPropertyValueGetQuery query)
        => await Mediator.Send(query);
}
