/*
 * Holds a workflow definition id, an int pkf and a pkfPropertyName string, none marked nullable.
 */
namespace CrmWebApi.Application.Common.Dtos.RvnWorkflows;

public class getWorkflowInstanceDataByPkfDto
{
    public int workflowDefinitionId { get; set; }
    public int pkf { get; set; }
    public string pkfPropertyName { get; set; }


}
