/*
 * A typed relation from a parent contact to an optional child contact, under a job. It holds an
 * active period kept both as DateTime and as Shamsi text, a memo, and the creating and last
 * editing user with their dates.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class CRMContactRelation
{
    [Key]
    public int PkfCRMContactRelation { get; set; }

    public int FkfCRMContactRelationType { get; set; }

    public int FkfCRMContactJob { get; set; }

    public int FkfContactParent { get; set; }

    /// <summary>
    /// Child is nullable, so a relation may name only its parent contact.
    /// </summary>
    public int? FkfContactChild { get; set; }

    public DateTime ActiveFromDate { get; set; }

    /// <summary>
    /// Only the start of the period is required; the end date and its Shamsi text may be null.
    /// </summary>
    public DateTime? ActiveToDate { get; set; }

    public string? ActiveFromDateShamsi { get; set; }

    public string? ActiveToDateShamsi { get; set; }

    public string? Memo { get; set; }

    public DateTime CreatedDate { get; set; }

    public int CreatedUserId { get; set; }

    /// <summary>
    /// Edit stamps are nullable, while creation date and user are required.
    /// </summary>
    public DateTime? EditedDate { get; set; }

    public int? EditedUserId { get; set; }

    /// <summary>
    /// The dependent side of CRMContactJob.CRMContactRelations, so that the relationship uses
    /// FkfCRMContactJob.
    /// </summary>
    [ForeignKey(nameof(FkfCRMContactJob))]
    public virtual CRMContactJob? CRMContactJob { get; set; }
}
