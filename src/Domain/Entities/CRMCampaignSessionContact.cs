using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// Links a contact to a campaign session. The code never names this table's key, so
/// PkfCRMCampaignSessionContact is a surrogate key.
/// </summary>
public class CRMCampaignSessionContact
{
    [Key]
    public int PkfCRMCampaignSessionContact { get; set; }

    public int FkfCRMCampaignSession { get; set; }

    public int FkfContact { get; set; }

    [ForeignKey(nameof(FkfContact))]
    public virtual CRMContact? CRMContact { get; set; }
}
