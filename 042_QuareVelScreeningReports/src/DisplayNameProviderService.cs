using DevExpress.Data;

namespace QuareVel.ScreeningReports;

public class DisplayNameProviderService : IDisplayNameProvider
{
    /// <summary>
    /// Returns the array's type name, not the joined accessors, and returns null when the array is
    /// null.
    /// </summary>
    public string GetFieldDisplayName(string[] fieldAccessors)
    {
        return fieldAccessors?.ToString();
    }

    /// <summary>
    /// The designer gets an empty data source name.
    /// </summary>
    public string GetDataSourceDisplayName()
    {
        return string.Empty;
    }
}
