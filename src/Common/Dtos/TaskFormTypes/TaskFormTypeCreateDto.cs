/*
 * Create input for a task form type: title and active flag, no key.
 */
namespace CrmWebApi.Application.Common.Dtos.TaskFormTypes;

public class TaskFormTypeCreateDto
{
    public string Title { get; set; }
    public bool IsActive { get; set; }
    
}
