/*
 * Base for the Dapper repositories. It runs SQL on the EF context's own connection, opening it
 * when needed and joining any transaction begun on the context. GetListAsync turns its text either
 * into a procedure call or into a Postgres-translated statement. It then maps the rows to TResult,
 * copying them into ExpandoObjects when that type is asked for. The non-generic DapperRepository
 * fixes T to object for the report and tashim interfaces.
 */
using System.Data;
using System.Dynamic;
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
    /// <summary>
    /// Derived repositories use the context's connection and transaction through the members below.
    /// </summary>
    protected readonly CrmDbContext _context = context;

    protected async Task<IDbConnection> OpenConnectionAsync()
    {
        var connection = _context.Database.GetDbConnection();
        // The connection is opened only when not already open and is not closed here, so later
        // calls reuse it open.
        if (connection.State != ConnectionState.Open)
            await connection.OpenAsync();
        return connection;
    }

    /// <summary>
    /// This is null when no transaction was begun on the context, and Dapper then runs without one.
    /// </summary>
    protected IDbTransaction? Transaction => _context.Database.CurrentTransaction?.GetDbTransaction();

    public async Task<List<TResult>> GetListAsync<TResult>(DynamicParameters param, string spName,
        DatabaseType databaseType = DatabaseType.Primary, CommandType commandType = CommandType.StoredProcedure)
    {
        // With StoredProcedure, the default, spName is a procedure name and ProcedureCall builds
        // the call from it and the parameter names. Otherwise spName holds the statement,
        // converted by ToPostgres. Either way Dapper receives plain text, since no command type is
        // passed to it.
        var sql = commandType == CommandType.StoredProcedure
            ? TSqlDialect.ProcedureCall(spName, param.ParameterNames)
            : TSqlDialect.ToPostgres(spName);
        var connection = await OpenConnectionAsync();
        // Dapper cannot fill an ExpandoObject itself: such rows are copied from its dynamic rows.
        if (typeof(TResult) == typeof(ExpandoObject))
            return (await connection.QueryAsync(sql, param, Transaction)).Select(row => (TResult)(object)ToExpando(row)).ToList();
        // Dapper maps columns to TResult's members by name.
        return (await connection.QueryAsync<TResult>(sql, param, Transaction)).ToList();
    }

    /// <summary>
    /// Each column becomes a member of the same name, and its value, null included, is copied as it
    /// is.
    /// </summary>
    private static ExpandoObject ToExpando(IDictionary<string, object> row)
    {
        IDictionary<string, object?> expando = new ExpandoObject();
        foreach (var column in row)
            expando[column.Key] = column.Value;
        return (ExpandoObject)expando;
    }
}

/// <summary>
/// Fixes T to object so one class serves the report, report-docs and tashim interfaces.
/// </summary>
public class DapperRepository(CrmDbContext context)
    : DapperRepository<object>(context), IReportDapperRepository, IReportDocsDapperRepository, ITashimDapperRepository;
