using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A general ledger account (kol) of one accounting year, under an account group.
/// </summary>
public class AccKol
{
    [Key]
    public int PkfKol { get; set; }
    public string? KolCode { get; set; }
    public string? KolName { get; set; }
    public string? GroupCode { get; set; }
    public int AccYear { get; set; }
}
