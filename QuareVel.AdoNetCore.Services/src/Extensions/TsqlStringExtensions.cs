namespace QuareVel.AdoNetCore.Extensions;

public static class TsqlStringExtensions
{
    /// <summary>
    /// Quotes a column or table name for T-SQL, e.g. Name gives [Name] and a]b gives [a]]b].
    /// </summary>
    public static string SanitizeTsql(this string name) => $"[{name.Replace("]", "]]")}]";
}
