/*
 * Models a table's primary key as a name plus a non-empty column list, optionally marked as an
 * identity with start and increment values. The two constructors differ only in that marking.
 * Without it, IsIdentity is false and both identity values stay null.
 */
namespace PATH.Database.Model.Schema.Tables
{
    using Database.Contracts.Model.Schema.Table;
    using System;
    using System.Linq;

    internal class DatabasePrimaryKey : IDatabasePrimaryKey
    {
        public string Name { get; }
        public IDatabaseColumnList Columns { get; }
        public bool IsIdentity { get; }
        public Nullable<int> IdentityStartValue { get; }
        public Nullable<int> IdentityIncrementValue { get; }

        public DatabasePrimaryKey(string primaryKeyName, IDatabaseColumnList primaryKeyColumns)
        {
            // Any() enumerates the list, and an empty list is rejected before any property is set.
            if (!primaryKeyColumns.Any()) { throw new ArgumentOutOfRangeException(nameof(primaryKeyColumns)); }

            Name = primaryKeyName;
            Columns = primaryKeyColumns;
            IsIdentity = false;
        }

        public DatabasePrimaryKey(string primaryKeyName, IDatabaseColumnList primaryKeyColumns, int identityColumnStartValue, int identityColumnIncrementValue)
        {
            // The same non-empty rule applies when the key is an identity.
            if (!primaryKeyColumns.Any()) { throw new ArgumentOutOfRangeException(nameof(primaryKeyColumns)); }

            Name = primaryKeyName;
            Columns = primaryKeyColumns;
            IsIdentity = true;
            IdentityStartValue = identityColumnStartValue;
            IdentityIncrementValue = identityColumnIncrementValue;
        }
    }
}
