// Stand-in for the RavandEngine workflow engine (an outside library that cannot be had here): the started
// workflows, the activities they reached and their variables, as tables of the program's database.
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using RavandEngine.Domain.Enums;

namespace RavandEngine.Domain.Entities;

/// <summary>
/// StartedById is the user who started it (the admin); CorrelationId the contact it is for (the owner).
/// </summary>
public class WorkflowInstance
{
    [Key]
    public int Id { get; set; }
    public int WorkflowDefinitionId { get; set; }
    public string? Title { get; set; }
    public string? StartedById { get; set; }
    public string? CorrelationId { get; set; }
    public WorkflowInstanceStatus Status { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? CompletedAt { get; set; }

    [ForeignKey(nameof(WorkflowDefinitionId))]
    public virtual WorkflowDefinition? WorkflowDefinition { get; set; }

    [ForeignKey(nameof(ActivityInstance.WorkflowInstanceId))]
    public virtual ICollection<ActivityInstance> ActivityInstances { get; set; } = new List<ActivityInstance>();

    [ForeignKey(nameof(WorkflowVariable.WorkflowInstanceId))]
    public virtual ICollection<WorkflowVariable> Variables { get; set; } = new List<WorkflowVariable>();
}

/// <summary>
/// One reached activity of an instance; the instance's last activity is the one with the highest Id.
/// </summary>
public class ActivityInstance
{
    [Key]
    public int Id { get; set; }
    public int WorkflowInstanceId { get; set; }
    public Guid ActivityDefinitionId { get; set; }
    public int SequenceNumber { get; set; }
    public ActivityInstanceStatus Status { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? StartedAt { get; set; }
    public DateTime? CompletedAt { get; set; }
    public string? StartedById { get; set; }
    public string? ExecutedById { get; set; }

    [ForeignKey(nameof(ActivityDefinitionId))]
    public virtual ActivityDefinition? ActivityDefinition { get; set; }
}

/// <summary>
/// Value holds strings as they are and other values as JSON (true, 12).
/// </summary>
public class WorkflowVariable
{
    [Key]
    public int Id { get; set; }
    public int WorkflowInstanceId { get; set; }
    public string Name { get; set; }
    public string? Value { get; set; }
}
