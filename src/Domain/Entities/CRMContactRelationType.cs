/*
 * A kind of contact relation, by title, with an active flag, referenced by
 * CRMContactRelation.FkfCRMContactRelationType.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CRMContactRelationType
{
    [Key]
    public int PkfCRMContactRelationType { get; set; }

    public string? Title { get; set; }

    public bool IsActive { get; set; }
}
