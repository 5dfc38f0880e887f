/*
 * Lists the attachments of a contact. The query is bound from the query string and the mediator's
 * response is returned unchanged, for example GET
 * api/CRMContactAttachments/CRMContactAttachmentsGetByContact.
 */
using CrmWebApi.Application.Common.Dtos.CRMContactAttachments;
using CrmWebApi.Application.Features.CRMContactAttachments.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMContactAttachmentsController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<CRMContactAttachmentsGetListDto>>> CRMContactAttachmentsGetByContact([FromQuery] CRMContactAttachmentsGetByContactQuery query)
        => await Mediator.Send(query);
}
