/*
 * Update input carrying the key plus new Title and IsActive values.
 */
namespace CrmWebApi.Application.Common.Dtos.TaskFormTypes;

public class TaskFormTypeUpdateDto
{ 
    public int PkfTaskFormType { get; set; }
    public string Title { get; set; }    
    public bool IsActive { get; set; }
}
