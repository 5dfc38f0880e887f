/*
 * Flat row pairing an optional owner id and name with a workflow definition and its last activity,
 * each by id or code and by name, plus an instance count.
 */
namespace CrmWebApi.Application.Common.Dtos.RvnKartable;

public class RvnGetKartableTreeListDto
{
    public int? FkfOwner { get; set; }
    public string Owner { get; set; }
    public int WorkflowDefinitionId { get; set; }
    public string WorkflowDefinitionName { get; set; }
    public string LastActivityCode { get; set; }
    public string LastActivityName { get; set; }
    public int CountWorkflowInstances { get; set; }
}
