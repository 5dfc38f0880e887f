/*
 * Returns all contact group types. The action takes no input and sends a newly built query to the
 * mediator.
 */
using CrmWebApi.Application.Common.Dtos.CRMContactGroupTypes;
using CrmWebApi.Application.Features.CRMContactGroupTypes.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMContactGroupTypesController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<CRMContactGroupTypeGetDto>>> CRMContactGroupTypeGet()
        => await Mediator.Send(new CRMContactGroupTypeGetQuery());
}
