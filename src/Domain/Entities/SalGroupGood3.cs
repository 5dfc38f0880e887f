/*
 * Goods group row keyed by PkfGroupGood3, with a code, a title and an optional FkfGroupGood2 link.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class SalGroupGood3
{
    [Key]
    public int PkfGroupGood3 { get; set; }
    public string? CodeGroup3 { get; set; }
    public string? GroupGood3 { get; set; }
    public int? FkfGroupGood2 { get; set; }
}
