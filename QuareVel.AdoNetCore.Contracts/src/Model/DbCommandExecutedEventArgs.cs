using System.Data;

namespace QuareVel.AdoNetCore.Model;

/// <summary>
/// Raised after a command ran; the data store uses it to write audit trail entries.
/// </summary>
public class DbCommandExecutedEventArgs : EventArgs
{
    public Guid DataStoreId { get; set; }

    public DbCommandExecutedOperation Operation { get; set; }

    public IDbCommand? Command { get; set; }

    /// <summary>
    /// The reader, affected row count or scalar the execution returned.
    /// </summary>
    public object? ExecutionResultObject { get; set; }
}
