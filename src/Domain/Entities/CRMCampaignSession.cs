using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class CRMCampaignSession
{
    [Key]
    public int PkfCRMCampaignSession { get; set; }

    public int FkfCampaign { get; set; }

    /// <summary>
    /// The company contact (CRMContact.PkfContact) the session was held with.
    /// </summary>
    public int FkfContact { get; set; }

    public string? RequestedService { get; set; }

    public int ImportanceDegree { get; set; }

    public string? Description { get; set; }

    public DateTime? CreatedDate { get; set; }

    public int CreatedUserId { get; set; }

    public DateTime? EditedDate { get; set; }

    public int? EditedUserId { get; set; }

    /// <summary>
    /// GenDocument.UId of the session's latest batch of attachments.
    /// </summary>
    public Guid? UId { get; set; }

    [ForeignKey(nameof(FkfCampaign))]
    public virtual CRMCampaign? CRMCampaign { get; set; }
}
