/*
 * Runs SQL text and stored-procedure calls through Dapper on the EF context's connection. It joins
 * the context's current transaction when one is open. T-SQL is rewritten by TSqlDialect, and every
 * row comes back as a dictionary with case-insensitive keys.
 */
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using CrmWebApi.Infrastructure.Persistence;
using Dapper;
using Microsoft.EntityFrameworkCore.Storage;
using SqlServerDialect;

namespace CrmWebApi.Infrastructure.Services.SqlRuns;

/// <summary>
/// Runs the text it is given on the program's database; each row is a dictionary whose keys ignore case.
/// </summary>
public class SqlRunService(CrmDbContext context) : ISqlRunService
{
    public List<Dictionary<string, object>> GetSqlRun(string sql, CancellationToken cancellationToken)
    {
        var connection = context.Database.GetDbConnection();
        // Runs inside the context's open transaction, if any, so the query sees its uncommitted
        // changes.
        var command = new CommandDefinition(TSqlDialect.ToPostgres(sql),
            transaction: context.Database.CurrentTransaction?.GetDbTransaction(), cancellationToken: cancellationToken);
        return connection.Query<dynamic>(command).Select(ToRow).ToList();
    }

    public async Task<List<Dictionary<string, object>>> GetSPRun(Dictionary<string, object> parameters, int? returnRowCount, string spName, List<string> outParams)
    {
        var arguments = new DynamicParameters();
        // Strips leading '@', so "@id" and "id" both bind as the parameter id.
        foreach (var parameter in parameters)
            arguments.Add(parameter.Key.TrimStart('@'), parameter.Value);
        var connection = context.Database.GetDbConnection();
        // The call text is built from the parameter names only; the values travel separately in
        // arguments.
        var rows = await connection.QueryAsync(TSqlDialect.ProcedureCall(spName, arguments.ParameterNames), arguments,
            context.Database.CurrentTransaction?.GetDbTransaction());
        var result = rows.Select(ToRow);
        // A null or non-positive returnRowCount keeps all rows; 5 keeps the first 5. All rows are
        // still fetched first.
        return (returnRowCount is > 0 ? result.Take(returnRowCount.Value) : result).ToList();
    }

    /// <summary>
    /// Copies Dapper's row with a case-insensitive comparer. Two columns whose names differ only in
    /// case make the constructor throw.
    /// </summary>
    private static Dictionary<string, object> ToRow(dynamic row)
        => new((IDictionary<string, object>)row, StringComparer.OrdinalIgnoreCase);
}
