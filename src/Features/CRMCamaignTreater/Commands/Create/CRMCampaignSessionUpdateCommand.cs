/*
 * Holds the fields of a campaign session edit as a MediatR request whose reply is a Response<int>.
 * It only carries data and does no work itself.
 */
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;
using MediatR;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Commands.Create;

public class CRMCampaignSessionUpdateCommand : IRequest<Response<int>>
{
    /// <summary>
    /// Nullable, so a request can arrive without a session key; any check that the key is present
    /// has to happen wherever the command is handled.
    /// </summary>
    public int? PkfCRMCampaignSession { get; set; }
    public string Position { get; set; }
    public string EditedDateTimeFa { get; set; }
    public string CompanyName { get; set; }
    public string PhoneNumber { get; set; }
    public string Email { get; set; }
    public string WebSite { get; set; }
    public string Address { get; set; }
    public string RequestedService { get; set; }
    public int? ImportanceDegree { get; set; }
    public string Description { get; set; }
    public int? CurrentUser { get; set; }
    /// <summary>
    /// The three collections start as empty lists on a new instance, so code that loops over them
    /// needs no null check unless a caller assigns null.
    /// </summary>
    public List<MobileSocialMediaDto> MobileSocialMedia { get; set; } = new List<MobileSocialMediaDto>();
    public List<AttachFileRequestCampaignDto> AttachFile { get; set; } = new List<AttachFileRequestCampaignDto>();
    public List<RelatedPersonDto> RelatedPerson { get; set; } = new List<RelatedPersonDto>();
}
