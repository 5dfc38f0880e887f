/*
 * One GET that binds a proforma-by-id query from the query string and returns the handler's
 * Response<SalProformaDto>.
 */
using CrmWebApi.Application.Common.Dtos.SalProformas;
using CrmWebApi.Application.Features.SalProformas.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalProformasController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<SalProformaDto>> GetProformaById([FromQuery] GetProformaByIdQuery query)
        => await Mediator.Send(query);
}
