/*
 * A bank row: a required Bank name and BankCode, plus RowPrint and a nullable PrintKeler.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenBank
{
    [Key]
    public int PkfBank { get; set; }
    public int RowPrint { get; set; }
    public string Bank { get; set; } = null!;
    public string? PrintKeler { get; set; }
    public string BankCode { get; set; } = null!;
}
