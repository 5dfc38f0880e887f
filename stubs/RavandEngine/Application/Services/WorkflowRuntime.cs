// Stand-in for the RavandEngine workflow engine (an outside library that cannot be had here): starts workflow
// instances of the definitions in the program's database and moves them through their activities in order.
using CrmWebApi.Infrastructure.Persistence;
using RavandEngine.Application.Dtos.WorkflowRuntime;
using RavandEngine.Application.Interfaces;
using RavandEngine.Domain.Entities;
using RavandEngine.Domain.Enums;
using Resources.Messages;

namespace RavandEngine.Application.Services;

public class WorkflowRuntime(CrmDbContext context) : IWorkflowRuntime
{
    /// <summary>
    /// A new instance stores the inputs as its variables and stands at the definition's first activity.
    /// </summary>
    public async Task<Response<int>> StartWorkflowInstanceAsync(StartWorkflowInstanceRequestDto dto)
    {
        var first = await context.Set<ActivityDefinition>().Where(a => a.WorkflowDefinitionId == dto.DefinitionId)
            .OrderBy(a => a.SequenceNumber).FirstOrDefaultAsync();
        if (first == null)
            return new Response<int>(string.Format(Errors.NotFoundObject, "فرآیند " + dto.DefinitionId));

        var now = DateTime.Now;
        var instance = new WorkflowInstance
        {
            WorkflowDefinitionId = dto.DefinitionId, Title = dto.Title, StartedById = dto.StartedById,
            CorrelationId = dto.CorrelationId, Status = WorkflowInstanceStatus.Running, CreatedAt = now
        };
        instance.ActivityInstances.Add(NewActivity(first, now));
        foreach (var input in dto.Inputs)
            instance.Variables.Add(new WorkflowVariable { Name = input.Key, Value = WorkflowInstanceService.ToText(input.Value) });
        context.Add(instance);
        await context.SaveChangesAsync();
        return new Response<int>(instance.Id);
    }

    public async Task StartActivityAsync(StartActivityRequestDto dto)
    {
        var activity = await FindAsync(dto.ActivityInstanceId);
        activity.Status = ActivityInstanceStatus.Started;
        activity.StartedAt = DateTime.Now;
        activity.StartedById = dto.UserId;
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Completes the activity and makes the definition's next activity the current one; after the last, the
    /// instance is completed.
    /// </summary>
    public async Task ExecuteActivityAsync(ExecuteActivityRequestDto dto)
    {
        var activity = await FindAsync(dto.ActivityInstanceId);
        if (activity.Status == ActivityInstanceStatus.Completed)
            throw new ApplicationException(string.Format(Errors.InvalidValue, "فعالیت " + dto.ActivityInstanceId));
        var now = DateTime.Now;
        activity.StartedAt ??= now;
        activity.StartedById ??= dto.UserId;
        activity.Status = ActivityInstanceStatus.Completed;
        activity.CompletedAt = now;
        activity.ExecutedById = dto.UserId;

        var instance = await context.Set<WorkflowInstance>().FirstAsync(w => w.Id == activity.WorkflowInstanceId);
        var next = await context.Set<ActivityDefinition>()
            .Where(a => a.WorkflowDefinitionId == instance.WorkflowDefinitionId && a.SequenceNumber > activity.SequenceNumber)
            .OrderBy(a => a.SequenceNumber).FirstOrDefaultAsync();
        if (next != null)
            instance.ActivityInstances.Add(NewActivity(next, now));
        else
        {
            instance.Status = WorkflowInstanceStatus.Completed;
            instance.CompletedAt = now;
        }
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Whether the named action of the activity instance's activity lets its next executor be any active staff.
    /// </summary>
    public async Task<Response<bool>> ExecuteActivityForNextActivityAsync(int activityInstanceId, string actionName)
    {
        var activity = await context.Set<ActivityInstance>().FirstOrDefaultAsync(a => a.Id == activityInstanceId);
        if (activity == null)
            return new Response<bool>(false, [string.Format(Errors.NotFoundObject, "فعالیت " + activityInstanceId)]);
        var showAll = await context.Set<ActivityAction>()
            .AnyAsync(a => a.ActivityDefinitionId == activity.ActivityDefinitionId && a.Name == actionName && a.ShowAllActivePersonels);
        return new Response<bool>(showAll, true);
    }

    private static ActivityInstance NewActivity(ActivityDefinition definition, DateTime now) => new()
    {
        ActivityDefinitionId = definition.Id, SequenceNumber = definition.SequenceNumber,
        Status = ActivityInstanceStatus.Ready, CreatedAt = now
    };

    private async Task<ActivityInstance> FindAsync(int activityInstanceId)
        => await context.Set<ActivityInstance>().FirstOrDefaultAsync(a => a.Id == activityInstanceId)
           ?? throw new ApplicationException(string.Format(Errors.NotFoundObject, "فعالیت " + activityInstanceId));
}
