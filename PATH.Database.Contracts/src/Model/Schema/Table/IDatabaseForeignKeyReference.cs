/*
 * One foreign key: the local columns, the table they point to, and the matching columns in that
 * table.
 */
using PATH.Database.Contracts.Model.Schema.Column;

namespace PATH.Database.Contracts.Model.Schema.Table
{
    public interface IDatabaseForeignKeyReference
    {
        IDatabaseColumnList Columns { get; set; }

        IDatabaseTable ReferenceTable { get; set; }

        IDatabaseColumnList ReferenceColumns { get; set; }
    }
}
