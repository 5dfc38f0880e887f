/*
 * A job, by title and active flag, that contact relations carry.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class CRMContactJob
{
    [Key]
    public int PkfCRMContactJob { get; set; }

    public string? Title { get; set; }

    public bool IsActive { get; set; }

    /// <summary>
    /// Principal side of CRMContactRelation.CRMContactJob, joined on FkfCRMContactJob; starts
    /// empty.
    /// </summary>
    [InverseProperty(nameof(CRMContactRelation.CRMContactJob))]
    public virtual ICollection<CRMContactRelation> CRMContactRelations { get; set; } = new List<CRMContactRelation>();
}
