/*
 * Index counterpart of the column list, whose items also carry a sort order; keyed by entity
 * property name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PATH.Database.Contracts.Model.Schema.Column;

namespace PATH.Database.Contracts.Model.Schema.Table
{
    public interface IDatabaseIndexColumnList : IEnumerable<IDatabaseIndexColumn>
    {
        IDatabaseIndexColumn this[
            [DisallowNull]string propertyName]
        { get; set; }

        void Remove(
            [DisallowNull]string propertyName);
    }
}
