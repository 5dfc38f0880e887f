using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// One group membership of a contact. The code never names this table's key, so PKFContactGroups
/// is a surrogate key.
/// </summary>
public class CRMContactGroups
{
    [Key]
    public int PKFContactGroups { get; set; }

    public int FkfContact { get; set; }

    public int FkfContactGroupType { get; set; }

    /// <summary>
    /// The dependent side of CRMContact.CRMContactGroupsFkfContactNavigations, so that the
    /// relationship uses FkfContact.
    /// </summary>
    [ForeignKey(nameof(FkfContact))]
    public virtual CRMContact? FkfContactNavigation { get; set; }

    [ForeignKey(nameof(FkfContactGroupType))]
    public virtual CRMContactGroupType? FkfContactGroupTypeNavigation { get; set; }
}
