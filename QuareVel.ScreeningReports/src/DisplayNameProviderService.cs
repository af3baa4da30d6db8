using DevExpress.Data;

namespace QuareVel.ScreeningReports;

public class DisplayNameProviderService : IDisplayNameProvider
{
    /// <summary>
    /// Returns the accessors joined with dots, and returns null when the array is
    /// null.
    /// </summary>
    public string GetFieldDisplayName(string[] fieldAccessors)
    {
        return fieldAccessors == null ? null : string.Join(".", fieldAccessors);
    }

    /// <summary>
    /// The designer gets an empty data source name.
    /// </summary>
    public string GetDataSourceDisplayName()
    {
        return string.Empty;
    }
}
