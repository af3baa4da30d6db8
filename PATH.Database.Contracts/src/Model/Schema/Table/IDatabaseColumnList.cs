/*
 * Enumerable set of table columns, read, replaced and removed by entity property name rather than
 * by column name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PATH.Database.Contracts.Model.Schema.Column;

namespace PATH.Database.Contracts.Model.Schema.Table
{
    public interface IDatabaseColumnList : IEnumerable<IDatabaseColumn>
    {
        IDatabaseColumn this[
            [DisallowNull]string propertyName]
        { get; set; }

        void Remove(
            [DisallowNull]string propertyName);
    }
}
