/*
 * Input for editing a campaign treater record, located by PkfCRMCampaignSession; no campaign key
 * is part of this input. Its edit time arrives as the string EditedDateTimeFa. The three child
 * lists start empty, so lists left out of the input come through as empty rather than null.
 */
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;

namespace CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm;

public class CRMUpdateCampaignTreaterDto
{
    public int PkfCRMCampaignSession { get; set; }
    public string? Position { get; set; }
    public string? EditedDateTimeFa { get; set; }
    public string? CompanyName { get; set; }
    public string? PhoneNumber { get; set; }
    public string? Email { get; set; }
    public string? WebSite { get; set; }
    public string? Address { get; set; }
    public string? RequestedService { get; set; }
    public int? ImportanceDegree { get; set; }
    public string? Description { get; set; }
    public int? CurrentUser { get; set; }

    // اطلاعات موبایل و شبکه های اجتماعی
    public List<MobileSocialMediaDto> MobileSocialMedia { get; set; } = [];


    // ارائه مدارک پشتیبان
    public List<AttachFileRequestCampaignDto> AttachFile { get; set; } = [];


    // سایر اشخاص مرتبط
    public List<RelatedPersonDto> RelatedPerson { get; set; } = [];
}
