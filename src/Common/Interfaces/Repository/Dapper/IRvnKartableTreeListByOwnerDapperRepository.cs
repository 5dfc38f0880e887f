/*
 * Returns the RVN kartable tree list by owner. It takes no arguments, so any scoping happens
 * inside the implementation.
 */
using System.Threading.Tasks;
using CrmWebApi.Application.Common.Dtos.RvnKartable;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface IRvnKartableTreeListByOwnerDapperRepository
{
    Task<List<RvnGetKartableTreeListDto>> GetRvnKartableTreeListByOwnerDapperRepository();
}
