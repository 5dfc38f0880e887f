/*
 * Dapper repository over object rows, adding nothing to IDapperRepository.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Dapper;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface IReportDapperRepository : IDapperRepository<object>
{
}
