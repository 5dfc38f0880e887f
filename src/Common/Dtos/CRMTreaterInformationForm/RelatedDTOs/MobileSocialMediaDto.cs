/*
 * One mobile number with an optional social-media type code; both may be null.
 */
namespace CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;

public class MobileSocialMediaDto
{
    public int? SocialMediaType { get; set; }
    public string? Mobile { get; set; }
}
