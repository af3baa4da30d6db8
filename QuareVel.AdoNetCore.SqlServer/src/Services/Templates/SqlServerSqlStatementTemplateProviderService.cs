/*
 * Produces T-SQL text for select, insert, update and delete on one table. Each public method
 * gathers the table's named columns into a set through GetColumnNames, checks requested column
 * names against that set, quotes them with SanitizeTsql and refers to values only by parameter
 * name. Filters are built by GetWhereClause, which also rejects unknown filter columns. Every
 * statement passes through the injected string service's TrimWhiteSpaces before it is returned.
 * Column names match through the set's default comparer, which is ordinal and case sensitive.
 */
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.Templates;
using QuareVel.AdoNetCore.Extensions;
using QuareVel.Extensions.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace QuareVel.AdoNetCore.SqlServer.Services.Templates;

/// <summary>
/// Builds T-SQL select, insert, update and delete statements for a table, with parameters for the values.
/// </summary>
internal class SqlServerSqlStatementTemplateProviderService : IProvideSqlStatementTemplateService
{
    private readonly IProvideStringExtensionsService _stringService;

    public SqlServerSqlStatementTemplateProviderService(IProvideStringExtensionsService stringService)
    {
        _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
    }

    /// <summary>
    /// Requested columns that the table lacks are left out of the select list; an unknown filter
    /// column throws.
    /// </summary>
    public string GetSelectStatement(IDatabaseTable databaseTable, IEnumerable<string> columnNames, Dictionary<string, IDbDataParameter> whereColumnParameters)
    {
        // This check runs before the table is checked, so a null column list throws even when the
        // table is also null.
        if (columnNames == null)
        {
            throw new ArgumentNullException(nameof(columnNames));
        }

        var databaseTableColumns = GetColumnNames(databaseTable);
        var columns = new StringBuilder();
        var separator = "";
        // The select list follows the caller's order. For example, requesting Id, Foo and Name on
        // a table with only Id and Name gives [Id],[Name].
        foreach (var columnName in columnNames)
        {
            if (databaseTableColumns.Contains(columnName))
            {
                columns.Append($"{separator}{columnName.SanitizeTsql()}");
                separator = ",";
            }
        }

        return _stringService.TrimWhiteSpaces($"SELECT  {columns} FROM [{databaseTable.Name}]{GetWhereClause(databaseTable, databaseTableColumns, whereColumnParameters)}");
    }

    /// <summary>
    /// Columns that the table lacks and entries without a parameter name are left out.
    /// </summary>
    public string GetInsertStatement(IDatabaseTable databaseTable, Dictionary<string, IDbDataParameter> columnParameters)
    {
        if (columnParameters == null)
        {
            throw new ArgumentNullException(nameof(columnParameters));
        }

        var databaseTableColumns = GetColumnNames(databaseTable);
        var columns = new StringBuilder();
        var values = new StringBuilder();
        var separator = "";
        // One separator serves both lists, which keeps column and value positions paired. For
        // example, Id→@Id and Extra→@Extra on a table without Extra give ([Id]) VALUES (@Id).
        foreach (var (columnName, parameter) in columnParameters)
        {
            if (!string.IsNullOrEmpty(parameter?.ParameterName))
            {
                if (databaseTableColumns.Contains(columnName))
                {
                    columns.Append($"{separator}{columnName.SanitizeTsql()}");
                    values.Append($"{separator}{parameter!.ParameterName}");
                    separator = ",";
                }
            }
        }

        return _stringService.TrimWhiteSpaces($"INSERT INTO [{databaseTable.Name}] ({columns}) VALUES ({values})");
    }

    /// <summary>
    /// An update needs at least one filter column, so it never changes every row.
    /// </summary>
    public string GetUpdateStatement(IDatabaseTable databaseTable, Dictionary<string, IDbDataParameter> columnValueParameters, Dictionary<string, IDbDataParameter> whereColumnParameters)
    {
        if (columnValueParameters == null)
        {
            throw new ArgumentNullException(nameof(columnValueParameters));
        }

        // An empty filter dictionary throws the same exception type as a null one.
        if (whereColumnParameters == null || !whereColumnParameters.Any())
        {
            throw new ArgumentNullException(nameof(whereColumnParameters));
        }

        var databaseTableColumns = GetColumnNames(databaseTable);
        var columnValues = new StringBuilder();
        var separator = "";
        foreach (var (columnName, parameter) in columnValueParameters)
        {
            if (!string.IsNullOrEmpty(parameter?.ParameterName))
            {
                // Unlike insert, a value for a column the table lacks throws
                // InvalidOperationException through GetKnownColumn instead of being skipped.
                // Entries without a parameter name are still skipped silently.
                columnValues.Append($"{separator}{GetKnownColumn(databaseTable, databaseTableColumns, columnName)} = {parameter!.ParameterName}");
                separator = ",";
            }
        }

        return _stringService.TrimWhiteSpaces($"UPDATE [{databaseTable.Name}] SET {columnValues}{GetWhereClause(databaseTable, databaseTableColumns, whereColumnParameters)}");
    }

    /// <summary>
    /// A delete needs at least one filter column, so it never removes every row.
    /// </summary>
    public string GetDeleteStatement(IDatabaseTable databaseTable, Dictionary<string, IDbDataParameter> whereColumnParameters)
    {
        if (whereColumnParameters == null || !whereColumnParameters.Any())
        {
            throw new ArgumentNullException(nameof(whereColumnParameters));
        }

        var databaseTableColumns = GetColumnNames(databaseTable);
        return _stringService.TrimWhiteSpaces($"DELETE FROM [{databaseTable.Name}]{GetWhereClause(databaseTable, databaseTableColumns, whereColumnParameters)}");
    }

    private static HashSet<string> GetColumnNames(IDatabaseTable databaseTable)
    {
        if (databaseTable == null)
        {
            throw new ArgumentNullException(nameof(databaseTable));
        }

        // A table with no column entries at all is rejected with ArgumentOutOfRangeException.
        if (!databaseTable.Columns.Any())
        {
            throw new ArgumentOutOfRangeException("Columns");
        }

        // Entries whose name is null or empty are dropped, and duplicate names collapse to one.
        return new HashSet<string>(databaseTable.Columns.Where(c => !string.IsNullOrEmpty(c?.Name)).Select(c => c.Name));
    }

    private static string GetKnownColumn(IDatabaseTable databaseTable, HashSet<string> databaseTableColumns, string columnName)
    {
        if (!databaseTableColumns.Contains(columnName))
        {
            throw new InvalidOperationException($"Database table \"{databaseTable.Name}\" doesn't contain the requested column \"{columnName}\"");
        }

        return columnName.SanitizeTsql();
    }

    /// <summary>
    /// " WHERE a = @a AND b IS NULL": a parameter whose value is DBNull is compared with IS NULL.
    /// </summary>
    private static string GetWhereClause(IDatabaseTable databaseTable, HashSet<string> databaseTableColumns, Dictionary<string, IDbDataParameter> whereColumnParameters)
    {
        var clause = new StringBuilder();
        var separator = " WHERE";
        foreach (var (columnName, parameter) in whereColumnParameters)
        {
            // Each filter column must exist in the table, or InvalidOperationException is thrown.
            // For example, a: @a holding 5 and b: @b holding DBNull give " WHERE [a] = @a AND [b]
            // IS NULL". The leading space lets callers append the clause straight after the table
            // name.
            var column = GetKnownColumn(databaseTable, databaseTableColumns, columnName);
            // DBNull has a single instance, so this reference comparison detects it. A DBNull
            // value becomes IS NULL because, under the default ANSI_NULLS setting, "= NULL"
            // matches no row.
            clause.Append(parameter?.Value == DBNull.Value ? $"{separator} {column} IS NULL" : $"{separator} {column} = {parameter?.ParameterName}");
            separator = " AND";
        }

        return clause.ToString();
    }
}
