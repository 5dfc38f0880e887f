/*
 * Carries one campaign session back to its form: the company's name, position, phone, email,
 * website and address, the requested service, importance and description, and the creation date as
 * text. Three lists come from the imported DTO types: mobile and social media entries, attached
 * files and related persons.
 */
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;
using RavandEngine.Application.Dtos.AttachFile;

namespace CrmWebApi.Application.Common.Dtos.CRMCampaignSession;

/// <summary>
/// One campaign session in the shape of its form. The lists start empty.
/// </summary>
public class CampaignSessionGetByIdItemDto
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
    public int ImportanceDegree { get; set; }
    public string? Description { get; set; }
    /// <summary>
    /// CurrentUser is a plain int that travels with the session data.
    /// </summary>
    public int CurrentUser { get; set; }
    public List<MobileSocialMediaDto> MobileSocialMedia { get; set; } = [];
    public List<AttachFileRequestDto> AttachFile { get; set; } = [];
    public List<RelatedPersonDto> RelatedPerson { get; set; } = [];
}
