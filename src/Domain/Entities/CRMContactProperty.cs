/*
 * A named property whose per-contact values live in CRMContactPropertyValue.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CRMContactProperty
{
    [Key]
    public int PKFProperty { get; set; }

    public string? Title { get; set; }
}
