// Stand-in for the RavandEngine workflow engine (an outside library that cannot be had here):
// only the members this program calls, declared as its callers use them.
using RavandEngine.Application.Dtos.WorkflowRuntime;

namespace RavandEngine.Application.Interfaces;

public interface IWorkflowRuntime
{
    Task<Response<int>> StartWorkflowInstanceAsync(StartWorkflowInstanceRequestDto dto);
    Task StartActivityAsync(StartActivityRequestDto dto);
    Task ExecuteActivityAsync(ExecuteActivityRequestDto dto);
    Task<Response<bool>> ExecuteActivityForNextActivityAsync(int activityInstanceId, string actionName);
}
