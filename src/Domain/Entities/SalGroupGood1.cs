/*
 * A goods group row (GroupGood1) with a code, a name, and optional FkfGoodTypeProduce and
 * FkfGoodsMatter links.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class SalGroupGood1
{
    [Key]
    public int PkfGroupGood1 { get; set; }
    public string? CodeGroup1 { get; set; }
    public string? GroupGood1 { get; set; }
    public int? FkfGoodTypeProduce { get; set; }
    public int? FkfGoodsMatter { get; set; }
}
