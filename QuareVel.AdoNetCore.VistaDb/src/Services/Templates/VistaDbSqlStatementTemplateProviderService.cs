/*
 * Builds SQL text for select, insert, update and delete on a single table, in VistaDB's dialect.
 * Each method first checks its arguments. It then collects the table's non-empty column names into
 * a set and uses that set to filter or reject the requested columns. Column names go through
 * SanitizeTsql and the table name is wrapped in square brackets. Values appear only as the
 * ParameterName of each IDbDataParameter, so the caller must add those same parameters to the
 * command. Select, update and delete share one WHERE pattern, joined with AND, that writes IS NULL
 * for DBNull values. Every result passes through the string service's TrimWhiteSpaces.
 */
using QuareVel.AdoNetCore.Contracts.Services.Templates;
using QuareVel.AdoNetCore.Extensions;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.Extensions.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace QuareVel.AdoNetCore.VistaDb.Services.Templates
{
    /// <summary>
    /// Sql statement template provider specialized for VistaDb dialect/limitations
    /// </summary>
    internal class VistaDbSqlStatementTemplateProviderService : IProvideSqlStatementTemplateService
    {
        /// <summary>
        /// Used only to trim whitespace from each finished statement.
        /// </summary>
        private readonly IProvideStringExtensionsService _stringService;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="stringService">DI</param>
        public VistaDbSqlStatementTemplateProviderService(IProvideStringExtensionsService stringService)
        {
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
        }

        /// <inheritdoc />
        public string GetSelectStatement(IDatabaseTable databaseTable, IEnumerable<string> columnNames, Dictionary<string, IDbDataParameter> whereColumnParameters)
        {
            if (databaseTable == null)
            {
                throw new ArgumentNullException(nameof(databaseTable));
            }

            if (columnNames == null)
            {
                throw new ArgumentNullException(nameof(columnNames));
            }

            // A table without columns is rejected with an ArgumentOutOfRangeException naming
            // "Columns", since every lookup below depends on the column set.
            if (!databaseTable.Columns.Any())
            {
                throw new ArgumentOutOfRangeException("Columns");
            }

            // Null column entries and null or empty names are left out. The default string
            // comparer makes matching ordinal and case-sensitive, so "id" does not match a column
            // "Id".
            var databaseTableColumns = new HashSet<string>(databaseTable.Columns
                .Where(dbc => !string.IsNullOrEmpty(dbc?.Name))
                .Select(dbc => dbc.Name));

            var columns = new StringBuilder();
            var separator = "";
            foreach (var columnName in columnNames)
            {
                // Requested names the table lacks are dropped silently; for example, Id, Missing,
                // Name yields the list Id,Name.
                if (databaseTableColumns.Contains(columnName))
                {
                    columns.Append($"{separator}{columnName.SanitizeTsql()}");

                    // The separator is set only after a listed name, so a skipped name puts no
                    // comma in front of the next match.
                    separator = ",";
                }
            }

            var clause = new StringBuilder();
            // Starting with " WHERE" lets the first condition open the clause; with no entries the
            // clause stays empty and the select has no filter.
            separator = " WHERE";
            // Unlike the select list, an unknown WHERE column throws instead of being skipped,
            // since dropping a condition would widen the result.
            foreach (var (key, value) in whereColumnParameters)
            {
                var columnName = key;
                var parameterName = value?.ParameterName;
                if (databaseTableColumns.Contains(columnName))
                {
                    // A DBNull value is written as IS NULL because "= NULL" never evaluates to
                    // true in SQL; the parameter is then not referenced. Example: Id→@p0 holding 5
                    // and Name→@p1 holding DBNull give " WHERE Id = @p0 AND Name IS NULL", with
                    // names as SanitizeTsql returns them.
                    if (value?.Value == DBNull.Value)
                    {
                        clause.Append($"{separator} {columnName.SanitizeTsql()} IS NULL");
                    }
                    else
                    {
                        clause.Append($"{separator} {columnName.SanitizeTsql()} = {parameterName}");
                    }

                    // After the first condition, every further one is joined with AND.
                    separator = " AND";
                }
                else
                {
                    throw new InvalidOperationException($"Database table \"{databaseTable.Name}\" doesn't contain the requested column \"{columnName}\"");
                }
            }

            // Example before trimming: table Person with the list Id,Name and no conditions gives
            // "SELECT  Id,Name FROM [Person]".
            var builder = new StringBuilder();
            builder.Append("SELECT ");
            builder.Append($" {columns}");
            builder.Append($" FROM [{databaseTable.Name}]");
            builder.Append(clause);
            var resultingSql = _stringService.TrimWhiteSpaces(builder.ToString());
            return resultingSql;
        }

        /// <inheritdoc />
        public string GetInsertStatement(IDatabaseTable databaseTable, Dictionary<string, IDbDataParameter> columnParameters)
        {
            if (databaseTable == null)
            {
                throw new ArgumentNullException(nameof(databaseTable));
            }

            if (columnParameters == null)
            {
                throw new ArgumentNullException(nameof(columnParameters));
            }

            // Same guard as in GetSelectStatement: a table with no columns is rejected before the
            // lists are built.
            if (!databaseTable.Columns.Any())
            {
                throw new ArgumentOutOfRangeException("Columns");
            }

            var columns = new StringBuilder();
            var values = new StringBuilder();
            var separator = "";
            var databaseTableColumns = new HashSet<string>(databaseTable.Columns
                .Where(dbc => !string.IsNullOrEmpty(dbc?.Name))
                .Select(dbc => dbc.Name));

            foreach (var (key, value) in columnParameters)
            {
                var columnName = key;
                var parameter = value;
                // Entries whose parameter is null or has no name are skipped together with unknown
                // columns. This keeps the column list and the value list the same length and in
                // the same order.
                if (!string.IsNullOrEmpty(parameter?.ParameterName))
                {
                    // An unknown column is skipped here without setting the separator, so a later
                    // match gets no leading comma.
                    if (databaseTableColumns.Contains(columnName))
                    {
                        columns.Append($"{separator}{columnName.SanitizeTsql()}");
                        // Example: Id→@p0, Temp→@p1 (not in the table) and Name→@p2 give
                        // "(Id,Name) VALUES (@p0,@p2)".
                        values.Append($"{separator}{parameter.ParameterName}");
                        separator = ",";
                    }
                }
            }

            var builder = new StringBuilder();
            builder.Append($"INSERT INTO [{databaseTable.Name}]");
            builder.Append($" ({columns})");
            // If no entry survives the filtering, both parentheses are left empty.
            builder.Append($" VALUES ({values})");
            var resultingSql = _stringService.TrimWhiteSpaces(builder.ToString());
            return resultingSql;
        }

        /// <inheritdoc />
        public string GetUpdateStatement(IDatabaseTable databaseTable, Dictionary<string, IDbDataParameter> columnValueParameters, Dictionary<string, IDbDataParameter> whereColumnParameters)
        {
            if (databaseTable == null)
            {
                throw new ArgumentNullException(nameof(databaseTable));
            }

            if (columnValueParameters == null)
            {
                throw new ArgumentNullException(nameof(columnValueParameters));
            }

            if (whereColumnParameters == null)
            {
                throw new ArgumentNullException(nameof(whereColumnParameters));
            }

            // An empty condition set is rejected, so an update statement never lacks a WHERE
            // clause.
            if (!whereColumnParameters.Any())
            {
                throw new ArgumentNullException(nameof(whereColumnParameters));
            }

            if (!databaseTable.Columns.Any())
            {
                throw new ArgumentOutOfRangeException("Columns");
            }

            var columnValues = new StringBuilder();
            var databaseTableColumns = new HashSet<string>(databaseTable.Columns
                .Where(dbc => !string.IsNullOrEmpty(dbc?.Name))
                .Select(dbc => dbc.Name));

            var separator = "";
            foreach (var (key, value) in columnValueParameters)
            {
                var columnName = key;
                var parameter = value;
                // An entry without a parameter name is skipped, but a named entry for a column the
                // table lacks throws below.
                if (!string.IsNullOrEmpty(parameter?.ParameterName))
                {
                    if (databaseTableColumns.Contains(columnName))
                    {
                        // Example: Name→@p1 and Age→@p2 give "Name = @p1,Age = @p2".
                        columnValues.Append($"{separator}{columnName.SanitizeTsql()} = {parameter.ParameterName}");
                    }
                    else
                    {
                        throw new InvalidOperationException($"Database table \"{databaseTable.Name}\" doesn't contain the requested column \"{columnName}\"");
                    }

                    separator = ",";
                }
            }

            var clause = new StringBuilder();
            separator = " WHERE";
            // Same WHERE construction as in GetSelectStatement: an unknown column throws and
            // DBNull becomes IS NULL.
            foreach (var (key, value) in whereColumnParameters)
            {
                var columnName = key;
                var parameterName = value?.ParameterName;
                if (databaseTableColumns.Contains(columnName))
                {
                    if (value?.Value == DBNull.Value)
                    {
                        clause.Append($"{separator} {columnName.SanitizeTsql()} IS NULL");
                    }
                    else
                    {
                        clause.Append($"{separator} {columnName.SanitizeTsql()} = {parameterName}");
                    }

                    separator = " AND";
                }
                else
                {
                    throw new InvalidOperationException($"Database table \"{databaseTable.Name}\" doesn't contain the requested column \"{columnName}\"");
                }
            }

            var builder = new StringBuilder();
            // The SET list precedes the clause; with every value entry skipped, SET is followed by
            // nothing.
            builder.Append($"UPDATE [{databaseTable.Name}]");
            builder.Append($" SET {columnValues}");
            builder.Append(clause);
            var resultingSql = _stringService.TrimWhiteSpaces(builder.ToString());
            return resultingSql;
        }

        /// <inheritdoc />
        public string GetDeleteStatement(IDatabaseTable databaseTable, Dictionary<string, IDbDataParameter> whereColumnParameters)
        {
            if (databaseTable == null)
            {
                throw new ArgumentNullException(nameof(databaseTable));
            }

            if (whereColumnParameters == null)
            {
                throw new ArgumentNullException(nameof(whereColumnParameters));
            }

            // As in GetUpdateStatement, an empty condition set is refused, so the statement always
            // has a WHERE clause.
            if (!whereColumnParameters.Any())
            {
                throw new ArgumentNullException(nameof(whereColumnParameters));
            }

            if (!databaseTable.Columns.Any())
            {
                throw new ArgumentOutOfRangeException("Columns");
            }

            var databaseTableColumns = new HashSet<string>(databaseTable.Columns
                .Where(dbc => !string.IsNullOrEmpty(dbc?.Name))
                .Select(dbc => dbc.Name));

            var clause = new StringBuilder();
            var separator = " WHERE";
            // Each condition is built as in the select and update methods, joined with AND, and an
            // unknown column throws.
            foreach (var (key, value) in whereColumnParameters)
            {
                var columnName = key;
                var parameterName = value?.ParameterName;
                if (databaseTableColumns.Contains(columnName))
                {
                    if (value?.Value == DBNull.Value)
                    {
                        clause.Append($"{separator} {columnName.SanitizeTsql()} IS NULL");
                    }
                    else
                    {
                        clause.Append($"{separator} {columnName.SanitizeTsql()} = {parameterName}");
                    }

                    separator = " AND";
                }
                else
                {
                    throw new InvalidOperationException($"Database table \"{databaseTable.Name}\" doesn't contain the requested column \"{columnName}\"");
                }
            }

            var builder = new StringBuilder();
            // Example: Person with Id→@p0 gives "DELETE FROM [Person] WHERE Id = @p0" after
            // trimming.
            builder.Append($"DELETE FROM [{databaseTable.Name}]");
            builder.Append(clause);
            var resultingSql = _stringService.TrimWhiteSpaces(builder.ToString());
            return resultingSql;
        }
    }
}
