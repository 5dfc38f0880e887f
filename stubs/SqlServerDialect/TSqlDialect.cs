// Stand-in for SQL Server's dialect, which this machine's PostgreSQL lacks: it rewrites the T-SQL
// constructs that the program's given SQL uses (TOP n, WITH(NOLOCK), ISNULL, [bracketed] names, a
// procedure called by name) into PostgreSQL. It holds no data and answers nothing itself.
using System.Text.RegularExpressions;

namespace SqlServerDialect;

public static class TSqlDialect
{
    private static readonly Regex Top = new(@"^\s*select\s+top\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase);
    private static readonly Regex NoLock = new(@"\bwith\s*\(\s*nolock\s*\)", RegexOptions.IgnoreCase);
    private static readonly Regex IsNull = new(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
    private static readonly Regex Bracketed = new(@"\[([^\]]+)\]");
    private static readonly Regex DboSchema = new(@"\bdbo\.", RegexOptions.IgnoreCase);

    /// <summary>Rewrites one T-SQL statement into PostgreSQL.</summary>
    public static string ToPostgres(string sql)
    {
        var text = Bracketed.Replace(sql, "$1");
        text = DboSchema.Replace(text, "");
        text = NoLock.Replace(text, "");
        text = IsNull.Replace(text, "coalesce(");
        var top = Top.Match(text);
        if (top.Success)
            text = "select " + text[top.Length..].TrimEnd().TrimEnd(';') + " limit " + top.Groups[1].Value;
        return text;
    }

    /// <summary>
    /// The statement that calls a procedure by name: a set-returning function of the same name whose
    /// parameters are named as the caller's (without their '@').
    /// </summary>
    public static string ProcedureCall(string procedureName, IEnumerable<string> parameterNames)
    {
        var name = ToPostgres(procedureName).Trim();
        var arguments = parameterNames.Select(p => p.TrimStart('@')).Select(p => $"{p} => @{p}");
        return $"select * from {name}({string.Join(", ", arguments)})";
    }
}
