/*
 * A title entry with a code and titles in Title and TitleEn, all nullable.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenTitle
{
    [Key]
    public int PkfTitle { get; set; }
    public string? TitleCode { get; set; }
    public string? Title { get; set; }
    public string? TitleEn { get; set; }
}
