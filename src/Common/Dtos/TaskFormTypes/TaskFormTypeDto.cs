/*
 * Read shape of a task form type, declared IMapFrom CRMTaskFormType for mapping.
 */
namespace CrmWebApi.Application.Common.Dtos.TaskFormTypes;

public class TaskFormTypeDto : IMapFrom<CrmWebApi.Domain.Entities.CRMTaskFormType>
{
    public int PkfTaskFormType { get; set; }
    public string Title { get; set; }
    public bool IsActive { get; set; }
}
