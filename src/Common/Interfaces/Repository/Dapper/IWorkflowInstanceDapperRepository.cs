/*
 * Dapper lookup that returns one WorkflowInstanceDto for a given workflow instance id.
 */
using System.Threading.Tasks;
using CrmWebApi.Application.Dtos.WorkflowInstance;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface IWorkflowInstanceDapperRepository
{
    Task<WorkflowInstanceDto> GetWorkflowInstanceDtoById(int id);
}
