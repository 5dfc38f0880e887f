namespace CrmWebApi.Application.Common.Dtos.CRMContact;

/// <summary>
/// An active staff contact.
/// </summary>
public class CRMContactGetActivePersonelsDto
{
    public int PkfContact { get; set; }
    public string? Name { get; set; }
    public string? Family { get; set; }
    public int? FkfTreater { get; set; }
}
