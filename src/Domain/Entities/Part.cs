/*
 * A part row with an integer PartID key and an optional PartTitle.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class Part
{
    [Key]
    public int PartID { get; set; }
    public string? PartTitle { get; set; }
}
