/*
 * A form type with its name and the system it belongs to.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenTypeForm
{
    [Key]
    public int PkfTypeForm { get; set; }
    public string? TypeForm { get; set; }
    public int FkfSystem { get; set; }
}
