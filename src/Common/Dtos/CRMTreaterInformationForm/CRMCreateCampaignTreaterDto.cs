/*
 * Input for creating a campaign treater record, tied to a campaign by FkfCampaign, with its
 * creation time given as the string CreatedDateTimeFa rather than a DateTime. Beside the scalar
 * contact fields it holds three child lists, each initialized empty, so a list left out of the
 * input stays empty instead of null.
 */
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;

namespace CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm;

public class CRMCreateCampaignTreaterDto
{
    public int FkfCampaign { get; set; }
    public string? CreatedDateTimeFa { get; set; }
    public string? Position { get; set; }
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
