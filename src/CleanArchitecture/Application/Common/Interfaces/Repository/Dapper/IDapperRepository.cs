/*
 * Dapper query contract. GetListAsync runs a named command, by default a stored procedure on the
 * primary database, with the given parameters and returns rows mapped to TResult.
 */
using System.Data;
using CleanArchitecture.Domain.Enums;
using Dapper;

namespace CleanArchitecture.Application.Common.Interfaces.Repository.Dapper;

public interface IDapperRepository<T>
{
    Task<List<TResult>> GetListAsync<TResult>(DynamicParameters param, string spName,
        DatabaseType databaseType = DatabaseType.Primary, CommandType commandType = CommandType.StoredProcedure);
}
