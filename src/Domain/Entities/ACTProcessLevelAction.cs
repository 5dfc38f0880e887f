/*
 * An action at one level (FkfLevel) of a process, with a title and an optional order.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class ACTProcessLevelAction
{
    [Key]
    public int PkfLevelAction { get; set; }
    public int FkfProcess { get; set; }
    public int FkfLevel { get; set; }
    public int? FldOrder { get; set; }
    public string? ActionTitle { get; set; }
}
