/*
 * A message template for a category and a group: body, title, PropertyValue, header and footer
 * data, and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class NtfyCategoryTemplate
{
    [Key]
    public int Id { get; set; }
    public string? Body { get; set; }
    public string? Title { get; set; }
    public int? CategoryId { get; set; }
    public int GroupId { get; set; }
    public string? PropertyValue { get; set; }
    public bool? IsActive { get; set; }
    public string? HeaderData { get; set; }
    public string? FooterData { get; set; }
}
