/*
 * Returns the RVN kartable tree list by executor. It takes no arguments, so any scoping happens
 * inside the implementation.
 */
using System.Threading.Tasks;
using CrmWebApi.Application.Common.Dtos.RvnKartable;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface IRVNKartableTreeListByExecutorDapperRepository
{
    Task<List<RVNGetKartableTreeListByExecutorDto>> GetRVNKartableTreeListByExecutorDapperRepository();
}
