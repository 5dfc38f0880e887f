/*
 * A category with a code and two titles, Category and CategoryEn, all required.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenCategory
{
    [Key]
    public int PkfCategory { get; set; }
    public string CategoryCode { get; set; } = null!;
    public string Category { get; set; } = null!;
    public string CategoryEn { get; set; } = null!;
}
