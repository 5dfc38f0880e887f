/*
 * Returns the kartable tree list by owner. It takes no arguments, so any scoping happens inside
 * the implementation.
 */
using System.Threading.Tasks;
using CrmWebApi.Application.Common.Dtos.ACTKartable;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface IKartableTreeListByOwnerDapperRepository
{
    Task<List<GetKartableTreeListDto>> GetKartableTreeListByOwnerDapperRepository();
}
