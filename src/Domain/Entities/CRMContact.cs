/*
 * A contact with code, name, family, address, an optional active flag and an optional treater, and
 * its property values and group memberships.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class CRMContact
{
    [Key]
    public int PkfContact { get; set; }

    public string? Code { get; set; }

    public string? Name { get; set; }

    public string? Family { get; set; }

    public string? Address { get; set; }

    public bool? IsActive { get; set; }

    public int? FkfTreater { get; set; }

    /// <summary>
    /// Principal side of CRMContactPropertyValue.CRMContact, joined on that class's FkfCustomer
    /// rather than a column named after the contact; starts empty.
    /// </summary>
    [InverseProperty(nameof(CRMContactPropertyValue.CRMContact))]
    public virtual ICollection<CRMContactPropertyValue> CRMContactPropertyValues { get; set; } = new List<CRMContactPropertyValue>();

    /// <summary>
    /// Principal side of CRMContactGroups.FkfContactNavigation, joined on FkfContact; starts empty.
    /// </summary>
    [InverseProperty(nameof(CRMContactGroups.FkfContactNavigation))]
    public virtual ICollection<CRMContactGroups> CRMContactGroupsFkfContactNavigations { get; set; } = new List<CRMContactGroups>();
}
