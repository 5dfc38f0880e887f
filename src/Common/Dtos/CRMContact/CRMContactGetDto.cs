namespace CrmWebApi.Application.Common.Dtos.CRMContact;

/// <summary>
/// One contact with its phone (Tell) and mobile numbers.
/// </summary>
public class CRMContactGetDto : IMapFrom<CrmWebApi.Domain.Entities.CRMContact>
{
    public int PkfContact { get; set; }
    public string? Name { get; set; }
    public string? Family { get; set; }
    public int? FkfTreater { get; set; }
    public string? Tell { get; set; }
    public string? Mobile { get; set; }
}
