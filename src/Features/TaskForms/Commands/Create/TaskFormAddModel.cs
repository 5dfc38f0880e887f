/*
 * Create input for a TaskForm; it carries only the title.
 */
namespace CrmWebApi.Application.Features.TaskForms.Commands.Create;

public class TaskFormAddModel
{
    public string? Title { get; set; }
}
