/*
 * Adds one more endpoint to the CRMContact controller, whose other half declares the base class.
 * It lists active personnel for the next activity, uses query-string binding, and is routed as
 * api/CRMContact/CRMContactGetActivePersonelsForNextActivity.
 */
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Application.Features.CRMContact.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public partial class CRMContactController
{
    [HttpGet]
    public async Task<Response<List<CRMContactGetActivePersonelsDto>>> CRMContactGetActivePersonelsForNextActivity([FromQuery] CRMContactGetActivePersonelsForNextActivityQuery query)
        => await Mediator.Send(query);
}
