/*
 * One index: its columns and whether it enforces unique values.
 */
namespace PATH.Database.Contracts.Model.Schema.Table
{
    public interface IDatabaseIndexReference
    {
        IDatabaseIndexColumnList Columns { get; set; }

        bool IsUnique { get; set; }
    }
}
