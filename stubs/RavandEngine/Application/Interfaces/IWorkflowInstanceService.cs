// Stand-in for the RavandEngine workflow engine (an outside library that cannot be had here):
// only the members this program calls, declared as its callers use them.
using RavandEngine.Application.Dtos.WorkflowInstance;

namespace RavandEngine.Application.Interfaces;

public interface IWorkflowInstanceService
{
    Task<Response<List<WorkflowInstanceProgressDto>>> GetProgressAsync(int workflowInstanceId);
    Task SetVariableAsync(int workflowInstanceId, string name, object value, bool overwrite = true);
}
