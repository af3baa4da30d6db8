/*
 * Tests the nested operation tracker of the ADO.NET data layer on an in-memory SQLite connection.
 * Each test instance builds a container for a new data store id, resolves the tracker under that
 * id, opens the connection and creates a one-column Device table; Dispose disposes the connection
 * and then the container. The tests check that an inner StartTracking hands back the transaction
 * already started, that only finishing the outermost origin commits, and that finishing with the
 * disposing origin rolls open work back.
 */
using System.Data;
using Microsoft.Data.Sqlite;
using QuareVel.AdoNetCore;
using QuareVel.AdoNetCore.Contracts.Services.Transaction;
using QuareVel.AdoNetCore.Services.Transaction;
using Xunit;

namespace QuareVel.Database.Tests;

public class NestedOperationTests : IDisposable
{
    /// <summary>
    /// An in-memory SQLite database exists only while this connection is open, so the table lives
    /// for one test instance only.
    /// </summary>
    private readonly SqliteConnection _connection = new("Data Source=:memory:");
    private readonly ITrackDataStoreNestedOperationManagerService _tracker;
    private readonly IDisposable _resolver;

    public NestedOperationTests()
    {
        var dataStoreId = Guid.NewGuid();
        var resolver = Container.Build(t => DataLayerAdoNetRegistrationFactory.RegisterServices(t, new[] { dataStoreId }));
        _resolver = resolver;
        _tracker = resolver.Resolve<ITrackDataStoreNestedOperationManagerService>(dataStoreId);
        _connection.Open();
        Execute("CREATE TABLE Device (Id INTEGER)", null);
    }

    public void Dispose()
    {
        _connection.Dispose();
        _resolver.Dispose();
    }

    private long Execute(string sql, IDbTransaction? transaction)
    {
        using var command = _connection.CreateCommand();
        command.CommandText = sql;
        command.Transaction = (SqliteTransaction?)transaction;
        // ExecuteScalar gives null for statements without a result, such as CREATE or INSERT,
        // which becomes 0; a COUNT(*) result is converted to long, e.g. 1 after one committed
        // insert.
        return Convert.ToInt64(command.ExecuteScalar() ?? 0L);
    }

    [Fact]
    public void OnlyTheOutermostFinishCommits()
    {
        var transaction = _tracker.StartTracking(_connection, "outer", startNewTransaction: true);
        // The inner call returns the very transaction object of the outer call instead of starting
        // a second one.
        Assert.Same(transaction, _tracker.StartTracking(_connection, "inner", startNewTransaction: true));
        Execute("INSERT INTO Device VALUES (1)", transaction);

        // Finishing the inner origin or an origin never tracked returns false and leaves the
        // transaction open; only the outer origin returns true and commits, so a count outside the
        // transaction sees 1.
        Assert.False(_tracker.FinishSuccess("inner"));
        Assert.False(_tracker.FinishSuccess("unknown"));
        Assert.True(_tracker.FinishSuccess("outer"));
        Assert.Equal(1, Execute("SELECT COUNT(*) FROM Device", null));
    }

    [Fact]
    public void DisposingDataStoreRollsBackOpenOperations()
    {
        // With startNewTransaction false the outer call returns null; the inner call then starts
        // the transaction itself.
        Assert.Null(_tracker.StartTracking(_connection, "outer", startNewTransaction: false));
        var transaction = _tracker.StartTracking(_connection, "inner", startNewTransaction: true);
        Execute("INSERT INTO Device VALUES (1)", transaction);

        // Finishing with the disposing origin returns true and rolls back: the row inserted in the
        // inner transaction is gone (count 0) and the outer origin is no longer tracked, so
        // finishing it returns false.
        Assert.True(_tracker.FinishFail(TrackDataStoreNestedOperationManagerService.DisposingTrackOriginString));
        Assert.False(_tracker.FinishSuccess("outer"));
        Assert.Equal(0, Execute("SELECT COUNT(*) FROM Device", null));
    }
}
