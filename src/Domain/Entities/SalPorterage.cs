/*
 * Lookup row of a porterage code and its text, keyed by pkfPorterage.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class SalPorterage
{
    [Key]
    public int pkfPorterage { get; set; }
    public string? porterageCode { get; set; }
    public string? porterage { get; set; }
}
