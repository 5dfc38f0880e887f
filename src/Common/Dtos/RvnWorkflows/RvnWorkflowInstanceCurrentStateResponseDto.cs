/*
 * Extends the engine's WorkflowInstanceCurrentStatusResponseDto with one optional Executer string.
 */
using RavandEngine.Application.Dtos.WorkflowInstance;

namespace CrmWebApi.Application.Common.Dtos.RvnWorkflows;


public class RvnWorkflowInstanceCurrentStateResponseDto: WorkflowInstanceCurrentStatusResponseDto
{

    public string? Executer { get; set; }
    
}
