/*
 * Runs raw SQL or a named stored procedure and returns rows as dictionaries from column name to
 * value.
 */
namespace CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;

public interface ISqlRunService
{
    List<Dictionary<string, object>> GetSqlRun(string sql, CancellationToken cancellationToken);
    /// <summary>
    /// returnRowCount is nullable, and outParams lists the parameter names to treat as outputs.
    /// </summary>
    Task<List<Dictionary<string, object>>> GetSPRun(Dictionary<string, object> parameters, int? returnRowCount, string spName, List<string> outParams);
}
