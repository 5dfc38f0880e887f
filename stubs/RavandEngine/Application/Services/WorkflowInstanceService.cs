// Stand-in for the RavandEngine workflow engine (an outside library that cannot be had here): reads the
// progress of a workflow instance and keeps its variables, in the program's database.
using System.Text.Json;
using CrmWebApi.Infrastructure.Persistence;
using RavandEngine.Application.Dtos.WorkflowInstance;
using RavandEngine.Application.Interfaces;
using RavandEngine.Domain.Entities;
using Resources.Messages;

namespace RavandEngine.Application.Services;

public class WorkflowInstanceService(CrmDbContext context) : IWorkflowInstanceService
{
    /// <summary>
    /// The activities the instance has reached so far, in order.
    /// </summary>
    public async Task<Response<List<WorkflowInstanceProgressDto>>> GetProgressAsync(int workflowInstanceId)
        => new(await context.Set<ActivityInstance>().Where(a => a.WorkflowInstanceId == workflowInstanceId)
            .OrderBy(a => a.SequenceNumber).ThenBy(a => a.Id)
            .Select(a => new WorkflowInstanceProgressDto { ActivityInstanceId = a.Id, SequenceNumber = a.SequenceNumber })
            .ToListAsync());

    /// <summary>
    /// Stores the variable; one that exists already keeps its value unless overwrite is set.
    /// </summary>
    public async Task SetVariableAsync(int workflowInstanceId, string name, object value, bool overwrite = true)
    {
        if (!await context.Set<WorkflowInstance>().AnyAsync(w => w.Id == workflowInstanceId))
            throw new ApplicationException(string.Format(Errors.NotFoundObject, "فرآیند " + workflowInstanceId));
        var variable = await context.Set<WorkflowVariable>().FirstOrDefaultAsync(v => v.WorkflowInstanceId == workflowInstanceId && v.Name == name);
        if (variable == null)
            context.Add(new WorkflowVariable { WorkflowInstanceId = workflowInstanceId, Name = name, Value = ToText(value) });
        else if (overwrite)
            variable.Value = ToText(value);
        await context.SaveChangesAsync();
    }

    internal static string? ToText(object? value) => value as string ?? (value == null ? null : JsonSerializer.Serialize(value));
}
