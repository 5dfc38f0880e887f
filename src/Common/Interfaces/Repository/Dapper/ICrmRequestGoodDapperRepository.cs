/*
 * Dapper repository for requested goods that adds a lookup returning one
 * CrmRequestGoodByIdQueryDto for a given id.
 */
using System.Threading.Tasks;
using CleanArchitecture.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Features.CrmRequestGoodByIds.Queries;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface ICrmRequestGoodDapperRepository : IDapperRepository<CrmRequestGoodByIdQueryDto>
{
    Task<CrmRequestGoodByIdQueryDto> GetCrmRequestGoodByIdAsync(int id);
}
