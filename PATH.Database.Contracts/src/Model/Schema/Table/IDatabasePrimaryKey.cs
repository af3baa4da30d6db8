/*
 * Read-only primary key: constraint name, key columns, an identity flag, and nullable identity
 * start and increment values.
 */
using PATH.Database.Contracts.Model.Schema.Column;

namespace PATH.Database.Contracts.Model.Schema.Table
{
    public interface IDatabasePrimaryKey
    {
        string Name { get; }
        IDatabaseColumnList Columns { get; }

        bool IsIdentity { get; }
        int? IdentityStartValue { get; }
        int? IdentityIncrementValue { get; }

    }
}
