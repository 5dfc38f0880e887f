/*
 * A task form type row holding a key, a title and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CRMTaskFormType
{
    [Key]
    public int PkfTaskFormType { get; set; }

    public string? Title { get; set; }

    public bool IsActive { get; set; }
}
