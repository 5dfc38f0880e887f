/*
 * Returns the activity history of one RVN workflow instance, given the workflow instance id, as
 * ActivityHistoryDto rows.
 */
using System.Threading.Tasks;
using CrmWebApi.Application.Common.Dtos.RvnKartable;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface IRVNKartableWorkflowInstanceHistoryDapperRepository
{
    Task<List<ActivityHistoryDto>> GetRVNKartableWorkflowInstanceHistoryDapperRepository(int workflowInstanceId);
}
