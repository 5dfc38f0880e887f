/*
 * A task form with an optional parent (ParentId) and code. Start, end and deadline are each kept
 * as DateTime and as Persian text. It has optional workflow and activity links, a type and
 * priority kept both as key and as text, and the contacts that created, execute and approve it.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CRMTaskForm
{
    [Key]
    public int PkfTaskForm { get; set; }

    public int? ParentId { get; set; }

    public long? Code { get; set; }

    public string? Title { get; set; }

    public DateTime StartDateTime { get; set; }

    public string? StartDateTimeFa { get; set; }

    /// <summary>
    /// End is nullable, while start, deadline and creation time are required.
    /// </summary>
    public DateTime? EndDateTime { get; set; }

    public string? EndDateTimeFa { get; set; }

    public DateTime DeadLineDateTime { get; set; }

    public string? DeadLineDateTimeFa { get; set; }

    /// <summary>
    /// The workflow instance, activity instance and definition links are all optional.
    /// </summary>
    public int? FkfWorkflowInstance { get; set; }

    public int? FkfActivityInstance { get; set; }

    public int? WorkflowDefinitionId { get; set; }

    public int FkfTaskFormType { get; set; }

    public string? TaskFormType { get; set; }

    public int FkfBaseInfoPriority { get; set; }

    public string? BaseInfoPriority { get; set; }

    public string? Description { get; set; }

    public bool IsActive { get; set; }

    public int FkfContactCreateUser { get; set; }

    public DateTime CreateDateTime { get; set; }

    /// <summary>
    /// Executor and approver are optional; each pairs a contact key with a text field.
    /// </summary>
    public int? FkfContactExecuteUser { get; set; }

    public string? ContactExecuteUser { get; set; }

    public int? FkfContactApproveUser { get; set; }

    public string? ContactApproveUser { get; set; }
}
