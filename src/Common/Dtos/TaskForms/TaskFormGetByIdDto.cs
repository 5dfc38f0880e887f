/*
 * Lookup input carrying only the PkfTaskForm key.
 */
namespace CrmWebApi.Application.Common.Dtos.TaskForms;

public class TaskFormGetByIdDto
{
    public int PkfTaskForm { get; set; }

}
