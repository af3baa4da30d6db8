// Plain stand-in for DevExpress (not served here): the column kinds and sort orders that grid columns take.
namespace DevExpress.Data;

public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

public enum ColumnSortOrder { None, Ascending, Descending }

/// <summary>
/// Names a data source and its fields as a report designer shows them.
/// </summary>
public interface IDisplayNameProvider
{
	string GetDataSourceDisplayName();

	string GetFieldDisplayName(string[] fieldAccessors);
}
