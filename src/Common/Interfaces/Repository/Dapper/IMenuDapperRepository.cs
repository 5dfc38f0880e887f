/*
 * Dapper repository of user-access rows. Its one added query returns the menu access rows for a
 * single user id.
 */
using System.Threading.Tasks;
using CleanArchitecture.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Common.Dtos.Menus;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface IMenuDapperRepository: IDapperRepository<GenviwUserAccessDto>
{
    Task<List<GenviwUserAccessDto>> GetMenuPerUser(int userId);
}
