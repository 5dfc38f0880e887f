/*
 * A lookup row that holds a key and its TreaterLrtype text.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenTreaterLrtype
{
    [Key]
    public int PkfTreaterLrtype { get; set; }
    public string? TreaterLrtype { get; set; }
}
