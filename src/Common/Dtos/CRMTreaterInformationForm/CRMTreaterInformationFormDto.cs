/*
 * Full view of a treater information form: contact identity, company and request details, who
 * registered it and when, plus the three child lists. Unlike the create and update inputs, it uses
 * real DateTime values, a FullName, a long UniqeCode, and RavandEngine's AttachFileRequestDto for
 * attachments.
 */
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;
using RavandEngine.Application.Dtos.AttachFile;

namespace CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm;

public class CRMTreaterInformationFormDto
{
    public int FkfCampaign { get; set; }
    public int FkfContact { get; set; }
    /// <summary>
    /// Date and RegistrationDateTime are non-nullable, so when unset they hold DateTime.MinValue.
    /// </summary>
    public DateTime Date { get; set; }
    public string? FullName { get; set; }
    public string? Position { get; set; }
    public string? CompanyName { get; set; }
    public string? PhoneNumber { get; set; }
    public string? Email { get; set; }
    public string? WebSite { get; set; }
    public string? Address { get; set; }
    public string? RequestedService { get; set; }
    public int? ImportanceDegree { get; set; }
    public string? Description { get; set; }
    public string? RegistrationExpert { get; set; }
    public DateTime RegistrationDateTime { get; set; }
    public long UniqeCode { get; set; }


// اطلاعات موبایل و شبکه های اجتماعی
    public List<MobileSocialMediaDto> MobileSocialMedia { get; set; } = [];


// ارائه مدارک پشتیبان
    public List<AttachFileRequestDto> AttachFile { get; set; } = [];


// سایر اشخاص مرتبط
    public List<RelatedPersonDto> RelatedPerson { get; set; } = [];

}
