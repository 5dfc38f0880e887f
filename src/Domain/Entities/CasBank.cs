using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A bank account of the company in one accounting year (table casbank): the bank (GenBank), the party
/// (gentreater) that stands for the account in the books, the account's name and its balance.
/// </summary>
public class CasBank
{
    [Key]
    public int PkfBank { get; set; }
    public int FkfBank { get; set; }
    public int FkfTreater { get; set; }
    public string? AccountName { get; set; }
    public int AccYear { get; set; }
    public long Mandeh { get; set; }
}
