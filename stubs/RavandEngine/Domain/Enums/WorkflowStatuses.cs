// Stand-in for the RavandEngine workflow engine (an outside library that cannot be had here): the states
// of its workflow and activity instances.
namespace RavandEngine.Domain.Enums;

public enum WorkflowInstanceStatus
{
    Running = 1,
    Completed = 2
}

public enum ActivityInstanceStatus
{
    Ready = 1,
    Started = 2,
    Completed = 3
}
