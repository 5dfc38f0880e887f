/*
 * Campaign and campaign-session endpoints that forward each bound request to the mediator and
 * return its response. The session create and update commands are stamped with the signed-in
 * user's id before sending. The delete commands and the export are bound from the request body.
 * The export turns a successful result into a spreadsheet download instead of a JSON body.
 */
using CrmWebApi.Application.Common.Dtos.CRMCampaigns;
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CrmWebApi.Application.Features.CRMCamaignTreater.Commands.Create;
using CrmWebApi.Application.Features.CRMCamaignTreater.Commands.Delete;
using CrmWebApi.Application.Features.CRMCamaignTreater.Commands.DeleteMobileContact;
using CrmWebApi.Application.Features.CRMCamaignTreater.Commands.ExportExcel;
using CrmWebApi.Application.Features.CRMCamaignTreater.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMCamaignTreaterController : ApiControllerBase
{
    [HttpGet]
    public async Task<Response<List<CRMCampaignGetAllDto>>> CRMCampaignGetAll()
        => await Mediator.Send(new CRMCampaignGetAllQuery());

    [HttpGet]
    public async Task<Response<CRMCampaignGetByIdDto>> CRMCampaignGetById([FromQuery] CRMCampaignGetByIdQuery query)
        => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<CampaignSessionInformationStartDto>> CRMCampaignSessionInformationStart([FromQuery] CRMCampaignSessionInformationStartQuery query)
        => await Mediator.Send(query);

    [HttpPost]
    public async Task<Response<int>> CRMCampaignSessionCreate(CRMCampaignSessionCreateCommand command)
    {
        // Replaces any CurrentUser the client sent with the id from the token's claim, so the
        // handler sees the real caller; a token without a parsable id gives 0. The update does the
        // same.
        command.CurrentUser = UserId;
        return await Mediator.Send(command);
    }

    [HttpPut]
    public async Task<Response<int>> CRMCampaignSessionUpdate(CRMCampaignSessionUpdateCommand command)
    {
        command.CurrentUser = UserId;
        return await Mediator.Send(command);
    }

    [HttpGet]
    public async Task<Response<CampaignSessionGetByIdItemDto>> CRMCampaignSessionGetById([FromQuery] CRMCampaignSessionGetByIdQuery query)
        => await Mediator.Send(query);

    [HttpDelete]
    public async Task<Response<bool>> CRMCampaignSessionDelete(CRMCampaignSessionDeleteCommand command)
        => await Mediator.Send(command);

    [HttpDelete]
    public async Task<Response<bool>> CRMDeleteRelatedPerson(CRMDeleteRelatedPersonCommand command)
        => await Mediator.Send(command);

    [HttpDelete]
    public async Task<Response<bool>> CRMDeleteMobileContact(CRMDeleteMobileContactCommand command)
        => await Mediator.Send(command);

    /// <summary>The campaign's sessions as an .xlsx file; a refused request gets the Response.</summary>
    [HttpPost]
    public async Task<IActionResult> CreateExcelFileFromCRMDailyPriceDetail(CreateExcelFileFromCRMDailyPriceDetailCommand command)
    {
        var result = await Mediator.Send(command);
        // On success the bytes become an .xlsx download named after the campaign id, so
        // FkfCampaign 12 gives campaign-12.xlsx. Otherwise the Response itself is returned with
        // status 200, so a refusal does not arrive as an HTTP error status.
        return result.Succeeded
            ? File(result.Data, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", $"campaign-{command.FkfCampaign}.xlsx")
            : Ok(result);
    }
}
