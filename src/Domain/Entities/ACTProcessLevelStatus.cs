using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A status that an activity may take at a level, with its title; a finished status closes the activity.
/// </summary>
public class ACTProcessLevelStatus
{
    [Key]
    public int PkfProcessLevelStatus { get; set; }
    public int FkfProcessLevel { get; set; }
    public int FkfStatus { get; set; }
    public string? StatusTitle { get; set; }
    public bool IsFinished { get; set; }
    public bool IsMilestone { get; set; }
}
