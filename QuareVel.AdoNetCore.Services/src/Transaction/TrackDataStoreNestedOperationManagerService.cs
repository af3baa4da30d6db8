using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Transaction;

namespace QuareVel.AdoNetCore.Services.Transaction;

/// <summary>
/// Keeps the open operations of one data store in start order. The first start that asks for a
/// transaction begins it; nested finishes only close their own operation, and the last finish
/// commits or rolls back.
/// </summary>
public class TrackDataStoreNestedOperationManagerService : ITrackDataStoreNestedOperationManagerService
{
    /// <summary>
    /// Origin a data store finishes with while it is disposed: it rolls back whatever is still open.
    /// </summary>
    public static string DisposingTrackOriginString { get; } = "DataStoreDisposing";

    private readonly List<string> _origins = new();
    private readonly object _locker = new();
    private IDbTransaction? _transaction;

    public IDbTransaction? StartTracking(IDbConnection dbConnection, string originTrackingString, bool startNewTransaction)
    {
        if (dbConnection == null)
        {
            throw new ArgumentNullException(nameof(dbConnection));
        }

        lock (_locker)
        {
            _origins.Add(originTrackingString);
            if (startNewTransaction && _transaction == null)
            {
                _transaction = dbConnection.BeginTransaction();
            }
            return _transaction;
        }
    }

    public bool FinishSuccess(string originTrackingString) => Finish(originTrackingString, true);

    public bool FinishFail(string originTrackingString) => Finish(originTrackingString, false);

    private bool Finish(string originTrackingString, bool isSuccess)
    {
        lock (_locker)
        {
            if (originTrackingString == DisposingTrackOriginString)
            {
                if (_origins.Count == 0)
                {
                    return false;
                }
                _origins.Clear();
                isSuccess = false;
            }
            else
            {
                // An origin that started nothing finishes nothing.
                var index = _origins.LastIndexOf(originTrackingString);
                if (index < 0)
                {
                    return false;
                }
                _origins.RemoveAt(index);
                if (_origins.Count > 0)
                {
                    return false;
                }
            }

            var transaction = _transaction;
            _transaction = null;
            if (transaction != null)
            {
                using (transaction)
                {
                    if (isSuccess)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                    }
                }
            }
            return true;
        }
    }

    public void Dispose()
    {
        lock (_locker)
        {
            _transaction?.Dispose();
            _transaction = null;
            _origins.Clear();
        }
    }
}
