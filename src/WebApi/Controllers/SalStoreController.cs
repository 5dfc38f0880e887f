/*
 * One GET that binds the short store query from the query string and returns the handler's store
 * list.
 */
using CrmWebApi.Application.Common.Dtos.SalStores;
using CrmWebApi.Application.Features.SalStore.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalStoreController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<SalStoreGetShortDto>>> SalStoreGetShort([FromQuery] SalStoreGetShortQuery query) => await Mediator.Send(query);
}
