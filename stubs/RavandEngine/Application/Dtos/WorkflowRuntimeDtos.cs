// Stand-in for the RavandEngine workflow engine's request types (an outside library that cannot be had here).
namespace RavandEngine.Application.Dtos.WorkflowRuntime;

public class StartWorkflowInstanceRequestDto
{
    public int DefinitionId { get; set; }
    public string Title { get; set; }
    public string StartedById { get; set; }
    public string CorrelationId { get; set; }
    public Dictionary<string, object> Inputs { get; set; } = new();
}

public class StartActivityRequestDto
{
    public int ActivityInstanceId { get; set; }
    public string UserId { get; set; }
}

public class ExecuteActivityRequestDto
{
    public int ActivityInstanceId { get; set; }
    public string UserId { get; set; }
}
