/*
 * A goods group row (GroupGood2) with a code and a name, under an optional FkfGroupGood1.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class SalGroupGood2
{
    [Key]
    public int PkfGroupGood2 { get; set; }
    public string? CodeGroup2 { get; set; }
    public string? GroupGood2 { get; set; }
    public int? FkfGroupGood1 { get; set; }
}
