/*
 * Another person linked to a treater form: name, family, mobile and position, all optional
 * strings.
 */
namespace CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;

public class RelatedPersonDto
{
    public string? Name { get; set; }
    public string? Family { get; set; }
    public string? Mobile { get; set; }
    public string? Position { get; set; }
}
