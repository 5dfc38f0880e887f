using System.Data;
using CleanArchitecture.Application.Common.Interfaces.Repository.Dapper;
using CleanArchitecture.Domain.Enums;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Infrastructure.Persistence;
using Dapper;
using Microsoft.EntityFrameworkCore.Storage;
using SqlServerDialect;

namespace CrmWebApi.Infrastructure.Repositories;

/// <summary>
/// Runs a procedure (a database function here) or a statement on the program's database connection.
/// </summary>
public class DapperRepository<T>(CrmDbContext context) : IDapperRepository<T>
{
    protected readonly CrmDbContext _context = context;

    protected async Task<IDbConnection> OpenConnectionAsync()
    {
        var connection = _context.Database.GetDbConnection();
        if (connection.State != ConnectionState.Open)
            await connection.OpenAsync();
        return connection;
    }

    protected IDbTransaction? Transaction => _context.Database.CurrentTransaction?.GetDbTransaction();

    public async Task<List<TResult>> GetListAsync<TResult>(DynamicParameters param, string spName,
        DatabaseType databaseType = DatabaseType.Primary, CommandType commandType = CommandType.StoredProcedure)
    {
        var sql = commandType == CommandType.StoredProcedure
            ? TSqlDialect.ProcedureCall(spName, param.ParameterNames)
            : TSqlDialect.ToPostgres(spName);
        var connection = await OpenConnectionAsync();
        return (await connection.QueryAsync<TResult>(sql, param, Transaction)).ToList();
    }
}

public class DapperRepository(CrmDbContext context)
    : DapperRepository<object>(context), IReportDapperRepository, IReportDocsDapperRepository, ITashimDapperRepository;
