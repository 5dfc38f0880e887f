// Stand-in for the RavandEngine workflow engine (an outside library that cannot be had here): its workflow
// definitions, each with its activities in order and each activity's actions, as tables of the program's database.
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace RavandEngine.Domain.Entities;

public class WorkflowDefinition
{
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int Id { get; set; }
    public string Name { get; set; }

    [ForeignKey(nameof(ActivityDefinition.WorkflowDefinitionId))]
    public virtual ICollection<ActivityDefinition> Activities { get; set; } = new List<ActivityDefinition>();
}

public class ActivityDefinition
{
    [Key]
    public Guid Id { get; set; }
    public int WorkflowDefinitionId { get; set; }
    public int SequenceNumber { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }

    [ForeignKey(nameof(ActivityAction.ActivityDefinitionId))]
    public virtual ICollection<ActivityAction> Actions { get; set; } = new List<ActivityAction>();
}

/// <summary>
/// An action a user may take on an activity; ShowAllActivePersonels says whether its next executor is
/// chosen among all active staff.
/// </summary>
public class ActivityAction
{
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int Id { get; set; }
    public Guid ActivityDefinitionId { get; set; }
    public string Name { get; set; }
    public bool ShowAllActivePersonels { get; set; }
}
