// Stand-in for VistaDB, handing the work on to SQLite: a transaction of a SQLite connection.
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace VistaDB.Provider;

/// <summary>
/// A transaction on a <see cref="VistaDBConnection"/>; the commands of that connection run in it.
/// </summary>
public class VistaDBTransaction : DbTransaction
{
    private readonly VistaDBConnection _connection;

    internal VistaDBTransaction(VistaDBConnection connection, SqliteTransaction transaction)
    {
        _connection = connection;
        Inner = transaction;
    }

    internal SqliteTransaction Inner { get; }

    public override IsolationLevel IsolationLevel => Inner.IsolationLevel;

    protected override DbConnection DbConnection => _connection;

    public override void Commit()
    {
        VistaDBConnection.Run(Inner.Commit, "Commit");
        _connection.EndTransaction(this);
    }

    public override void Rollback()
    {
        VistaDBConnection.Run(Inner.Rollback, "Rollback");
        _connection.EndTransaction(this);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Inner.Dispose();
            _connection.EndTransaction(this);
        }

        base.Dispose(disposing);
    }
}
