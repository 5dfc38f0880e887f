// Stand-in for the RavandEngine workflow engine's instance types (an outside library that cannot be had here).
namespace RavandEngine.Application.Dtos.WorkflowInstance;

public class WorkflowInstanceProgressDto
{
    public int ActivityInstanceId { get; set; }
    public int SequenceNumber { get; set; }
}

public class WorkflowInstanceCurrentStatusResponseDto
{
}
