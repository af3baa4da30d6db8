// Stand-in for VistaDB, handing the work on to SQLite: a connection to a database file, opened by SQLite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using VistaDB.Diagnostic;

namespace VistaDB.Provider;

/// <summary>
/// A connection to one database file. The file is a SQLite database; the T-SQL of the commands
/// is translated by <see cref="TsqlTranslator"/>.
/// </summary>
public class VistaDBConnection : DbConnection
{
    // The catalog views that T-SQL scripts query as [sys].[tables], [sys].[columns], [sys].[indexes]
    // and [sys].[objects]; the foreign keys of sys_objects are read from the table definitions. Names
    // compare without regard to case, as in T-SQL.
    private const string CatalogSql =
        "CREATE TEMP VIEW IF NOT EXISTS sys_tables AS SELECT name AS object_id, name COLLATE NOCASE AS name FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%';" +
        "CREATE TEMP VIEW IF NOT EXISTS sys_columns AS SELECT m.name AS object_id, c.name COLLATE NOCASE AS name FROM main.sqlite_master AS m JOIN pragma_table_info(m.name) AS c WHERE m.type = 'table';" +
        "CREATE TEMP VIEW IF NOT EXISTS sys_indexes AS SELECT tbl_name AS object_id, name COLLATE NOCASE AS name, 2 AS type FROM main.sqlite_master WHERE type = 'index';" +
        "CREATE TEMP TABLE IF NOT EXISTS sys_objects (object_id TEXT, name TEXT COLLATE NOCASE, type TEXT, parent_object_id TEXT COLLATE NOCASE);";

    private static readonly Regex ForeignKeyName = new(@"CONSTRAINT\s+(\[[^\]]+\]|""[^""]+""|\w+)\s+FOREIGN\s+KEY", RegexOptions.IgnoreCase);

    private readonly SqliteConnection _inner = new();
    private string _connectionString = string.Empty;

    public VistaDBConnection()
    {
    }

    public VistaDBConnection(string connectionString)
    {
        ConnectionString = connectionString;
    }

    public override string ConnectionString
    {
        get => _connectionString;
        set
        {
            _connectionString = value ?? string.Empty;
            // No pooling: a closed connection lets go of its file, so the file can be copied or packed.
            _inner.ConnectionString = new SqliteConnectionStringBuilder
            {
                DataSource = DataSource,
                Pooling = false,
                ForeignKeys = true
            }.ToString();
        }
    }

    public override string DataSource => new VistaDBConnectionStringBuilder(_connectionString).DataSource;

    public override string Database => Path.GetFileNameWithoutExtension(DataSource);

    public override string ServerVersion => _inner.ServerVersion;

    public override ConnectionState State => _inner.State;

    internal VistaDBTransaction? Transaction { get; private set; }

    public override void Open()
    {
        Run(() =>
        {
            _inner.Open();
            using var command = CreateInnerCommand(CatalogSql);
            command.ExecuteNonQuery();
        }, "Open");
    }

    public override void Close()
    {
        Transaction = null;
        _inner.Close();
    }

    public override void ChangeDatabase(string databaseName) =>
        throw new NotSupportedException("A connection is bound to its database file.");

    /// <summary>
    /// Rebuilds the database file without its free pages; with <paramref name="rebuildIndexes"/> the indexes are rebuilt first.
    /// </summary>
    public void PackDatabase(bool rebuildIndexes)
    {
        if (State != ConnectionState.Open)
        {
            throw new InvalidOperationException("The connection must be open to pack the database.");
        }

        Run(() =>
        {
            using var command = CreateInnerCommand(rebuildIndexes ? "REINDEX; VACUUM;" : "VACUUM;");
            command.ExecuteNonQuery();
        }, "PackDatabase");
    }

    /// <summary>
    /// The file is locked at the transaction's first write, not at its start, so two connections
    /// of one process may each hold a transaction that has not written yet.
    /// </summary>
    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
    {
        var transaction = Run(() => _inner.BeginTransaction(deferred: true), "BeginTransaction");
        Transaction = new VistaDBTransaction(this, transaction);
        return Transaction;
    }

    protected override DbCommand CreateDbCommand() => new VistaDBCommand { Connection = this };

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Transaction = null;
            _inner.Dispose();
        }

        base.Dispose(disposing);
    }

    internal void EndTransaction(VistaDBTransaction transaction)
    {
        if (Transaction == transaction)
        {
            Transaction = null;
        }
    }

    /// <summary>
    /// A SQLite command in the connection's open transaction, if there is one.
    /// </summary>
    internal SqliteCommand CreateInnerCommand(string sql)
    {
        var command = _inner.CreateCommand();
        command.CommandText = sql;
        command.Transaction = Transaction?.Inner;
        return command;
    }

    /// <summary>
    /// Refills sys_objects with the tables ('U') and their foreign keys ('F').
    /// </summary>
    internal void RefreshObjectCatalog()
    {
        var objects = new List<(string Name, string Type, string? Parent)>();
        using (var read = CreateInnerCommand("SELECT name, sql FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'"))
        using (var reader = read.ExecuteReader())
        {
            while (reader.Read())
            {
                var table = reader.GetString(0);
                objects.Add((table, "U", null));
                foreach (Match match in ForeignKeyName.Matches(reader.GetString(1)))
                {
                    objects.Add((match.Groups[1].Value.Trim('[', ']', '"'), "F", table));
                }
            }
        }

        using (var clear = CreateInnerCommand("DELETE FROM sys_objects"))
        {
            clear.ExecuteNonQuery();
        }

        foreach (var (name, type, parent) in objects)
        {
            using var insert = CreateInnerCommand("INSERT INTO sys_objects (object_id, name, type, parent_object_id) VALUES (@name, @name, @type, @parent)");
            insert.Parameters.AddWithValue("@name", name);
            insert.Parameters.AddWithValue("@type", type);
            insert.Parameters.AddWithValue("@parent", (object?)parent ?? DBNull.Value);
            insert.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Adds a FOREIGN KEY constraint to an existing table. SQLite has no ALTER TABLE for it, and the
    /// constraint does not change how rows are stored, so it is written into the stored table definition.
    /// </summary>
    internal void AddForeignKey(string table, string constraint)
    {
        string? definition;
        using (var read = CreateInnerCommand("SELECT sql FROM main.sqlite_master WHERE type = 'table' AND name = @table COLLATE NOCASE"))
        {
            read.Parameters.AddWithValue("@table", table);
            definition = read.ExecuteScalar() as string;
        }

        if (definition == null)
        {
            throw new InvalidOperationException($"Table \"{table}\" doesn't exist.");
        }

        var close = definition.LastIndexOf(')');
        var changed = $"{definition.Substring(0, close)}, {constraint}{definition.Substring(close)}";
        long version;
        using (var read = CreateInnerCommand("PRAGMA schema_version"))
        {
            version = Convert.ToInt64(read.ExecuteScalar());
        }

        using var command = CreateInnerCommand(
            "PRAGMA writable_schema = ON;" +
            "UPDATE main.sqlite_master SET sql = @sql WHERE type = 'table' AND name = @table COLLATE NOCASE;" +
            $"PRAGMA schema_version = {version + 1};" +
            "PRAGMA writable_schema = OFF;");
        command.Parameters.AddWithValue("@sql", changed);
        command.Parameters.AddWithValue("@table", table);
        command.ExecuteNonQuery();
    }

    internal static void Run(Action action, string caption) => Run(() =>
    {
        action();
        return 0;
    }, caption);

    /// <summary>
    /// Runs a SQLite call; a SQLite error is logged and raised as <see cref="VistaDBException"/>.
    /// </summary>
    internal static T Run<T>(Func<T> action, string caption)
    {
        try
        {
            return action();
        }
        catch (SqliteException exception)
        {
            Logging.WriteError(exception, caption, exception.Message);
            throw new VistaDBException(exception.Message, exception);
        }
    }
}
