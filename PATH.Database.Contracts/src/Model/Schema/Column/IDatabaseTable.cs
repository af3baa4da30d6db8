/*
 * Contract for a table definition: its name and columns, plus the primary key, concurrency column,
 * foreign keys and indexes that refer to those columns.
 */
using System.Diagnostics.CodeAnalysis;
using PATH.Database.Contracts.Model.Schema.Table;

namespace PATH.Database.Contracts.Model.Schema.Column
{
    public interface IDatabaseTable
    {
        string Name { get; set; }

        IDatabaseColumnList Columns { get; set; }

        /// <summary>
        /// Resolves a column name from an entity property name.
        /// </summary>
        string GetColumnName(
            [DisallowNull]string propertyName);

        IDatabasePrimaryKey PrimaryKey { get; set; }

        IDatabaseColumn ConcurrencyCheckColumn { get; set; }

        IDatabaseForeignKeyList ForeignKeys { get; set; }

        IDatabaseIndexList Indexes { get; set; }
    }
}
