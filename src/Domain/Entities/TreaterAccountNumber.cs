using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A bank account (account number, card number, IBAN) of a party (gentreater) at a bank (GenBank).
/// </summary>
public class TreaterAccountNumber
{
    [Key]
    public int PkfTreaterAccountNumber { get; set; }
    public int FkfTreater { get; set; }
    public int FkfBank { get; set; }
    public string? IBAN { get; set; }
    public string? CardNo { get; set; }
    public string? AccountNO { get; set; }
}
