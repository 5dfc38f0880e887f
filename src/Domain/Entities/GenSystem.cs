/*
 * A system row with a name, an active flag and an optional FkfParent.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenSystem
{
    [Key]
    public int PkfSystem { get; set; }
    public string? System { get; set; }
    public bool IsActive { get; set; }
    public int? FkfParent { get; set; }
}
