/*
 * A property of a notification category, linked by CategoryId, with a title, a name, an IsCamma
 * flag, FloatCount and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class NtfyCategoryProperty
{
    [Key]
    public int Id { get; set; }
    public string? Title { get; set; }
    public string? Name { get; set; }
    public int? CategoryId { get; set; }
    public bool IsCamma { get; set; }
    public int? FloatCount { get; set; }
    public string? Description { get; set; }
    public bool? IsActive { get; set; }
}
