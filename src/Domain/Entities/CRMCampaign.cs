/*
 * A campaign with its period (each end kept both as DateTime and as Persian text), purpose,
 * description, infrastructure and active flag, and the sessions held under it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class CRMCampaign
{
    [Key]
    public int PkfCampaign { get; set; }

    public string? Title { get; set; }

    public DateTime StartDate { get; set; }

    public string? StartDateFa { get; set; }

    public DateTime EndDate { get; set; }

    public string? EndDateFa { get; set; }

    public string? CampaignPurpose { get; set; }

    public string? Description { get; set; }

    public string? Infrastructure { get; set; }

    public bool IsActive { get; set; }

    /// <summary>
    /// Principal side of CRMCampaignSession.CRMCampaign, joined on FkfCampaign. The list starts
    /// empty so sessions can be added to a new campaign without a null check.
    /// </summary>
    [InverseProperty(nameof(CRMCampaignSession.CRMCampaign))]
    public virtual ICollection<CRMCampaignSession> CRMCampaignSessions { get; set; } = new List<CRMCampaignSession>();
}
