namespace CrmWebApi.Application.Common.Dtos.CRMContact;

/// <summary>
/// A contact with one property value (or several values joined by commas) and the property's title.
/// </summary>
public class CRMContactWithPropertyValueGetDto
{
    public int PkfContact { get; set; }
    public int? FkfTreater { get; set; }
    public string? Name { get; set; }
    public string? Family { get; set; }
    public string? Title { get; set; }
    public string? UserValue { get; set; }
}
