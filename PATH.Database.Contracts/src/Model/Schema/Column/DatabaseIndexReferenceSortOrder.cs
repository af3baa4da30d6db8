/*
 * Sort direction of a column in an index; NotSpecified is value 0, the enum default.
 */
namespace PATH.Database.Contracts.Model.Schema.Column;

public enum DatabaseIndexReferenceSortOrder
{
    NotSpecified,
    Ascending,
    Descending
}
