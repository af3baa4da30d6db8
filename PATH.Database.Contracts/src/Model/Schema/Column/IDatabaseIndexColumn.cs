namespace PATH.Database.Contracts.Model.Schema.Column;

/// <summary>
/// Database Table Column used in an Index
/// </summary>
public interface IDatabaseIndexColumn : IDatabaseColumn
{
    /// <summary>
    /// The direction this column is sorted in within its index.
    /// </summary>
    DatabaseIndexReferenceSortOrder SortOrder { get; set; }
}
