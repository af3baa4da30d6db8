// Stand-in for VistaDB, handing the work on to SQLite: reads the database file from a connection string.
using System.Data.Common;

namespace VistaDB.Provider;

/// <summary>
/// Connection string of a database file: "Data Source=path".
/// </summary>
public class VistaDBConnectionStringBuilder : DbConnectionStringBuilder
{
    private const string DataSourceKey = "Data Source";

    public VistaDBConnectionStringBuilder(string connectionString)
    {
        ConnectionString = connectionString;
    }

    public string DataSource
    {
        get => TryGetValue(DataSourceKey, out var value) ? value?.ToString() ?? string.Empty : string.Empty;
        set => this[DataSourceKey] = value;
    }
}
