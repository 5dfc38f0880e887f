/*
 * A typed description entry: a title, the text, a nullable active flag and a nullable TypeId.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenDescription
{
    [Key]
    public int Id { get; set; }
    public string? Title { get; set; }
    public string? Description { get; set; }
    public bool? IsActive { get; set; }
    public int? TypeId { get; set; }
}
