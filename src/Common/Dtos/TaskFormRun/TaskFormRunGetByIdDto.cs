/*
 * Lookup input carrying only the FkfTaskForm key.
 */
namespace CrmWebApi.Application.Common.Dtos.TaskFormRun;

public class TaskFormRunGetByIdDto
{
    public int FkfTaskForm { get; set; }
}
