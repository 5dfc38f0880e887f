/*
 * A goods matter row with a code and a title, both nullable.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class SalGoodsMatter
{
    [Key]
    public int PkfGoodsMatter { get; set; }
    public string? GoodsMatterCode { get; set; }
    public string? GoodsMatter { get; set; }
}
