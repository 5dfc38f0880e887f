/*
 * Contact lookups sent to the mediator: active personnel, a contact by treater, contacts with SMS
 * number properties, and a short list for a search string. The class is split across two files
 * that share one route prefix, api/CRMContact.
 */
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Application.Features.CRMContact.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public partial class CRMContactController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<CRMContactGetActivePersonelsDto>>> CRMContactGetActivePersonels([FromQuery] CRMContactGetActivePersonelsQuery query)
        => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<CRMContactGetDto>> CRMContactGetByPkfTreater([FromQuery] CRMContactGetByPkfTreaterQuery query)
        => await Mediator.Send(query);

    /// <summary>
    /// Although this is a query, it is a POST, so [ApiController] binds the complex query type from
    /// the request body.
    /// </summary>
    [HttpPost]
    public async Task<Response<List<CRMContactWithPropertyValueGetDto>>> CRMContactGetSMSNumberProperty(CRMContactGetSMSNumberPropertyQuery query)
        => await Mediator.Send(query);

    /// <summary>
    /// searchStr comes from the query string and may be left out, in which case null goes into the
    /// query.
    /// </summary>
    [HttpGet]
    public async Task<Response<List<CRMContactWithPropertyValueGetDto>>> CRMContactGetShortList(string? searchStr)
        => await Mediator.Send(new CRMContactGetShortListQuery(searchStr));
}
