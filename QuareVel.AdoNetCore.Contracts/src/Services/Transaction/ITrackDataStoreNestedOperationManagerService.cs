using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.Transaction;

/// <summary>
/// Pairs the nested start and finish calls on one data store, so only the outermost finish
/// commits or rolls back. Each call names its origin, the caller that started it.
/// </summary>
public interface ITrackDataStoreNestedOperationManagerService : IDisposable
{
    /// <summary>
    /// Returns the transaction commands must use, or null when none is open.
    /// </summary>
    IDbTransaction? StartTracking(IDbConnection dbConnection, string originTrackingString, bool startNewTransaction);

    /// <summary>
    /// True when this finished the outermost operation, so the data store may close.
    /// </summary>
    bool FinishSuccess(string originTrackingString);

    /// <summary>
    /// True when this finished the outermost operation and rolled back.
    /// </summary>
    bool FinishFail(string originTrackingString);
}
