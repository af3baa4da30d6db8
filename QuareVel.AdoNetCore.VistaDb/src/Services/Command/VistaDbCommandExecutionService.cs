/*
 * Runs reader, non-query and scalar commands against VistaDB, each in a sync and an async form.
 * Every entry point follows the same order: reject any command that is not a VistaDBCommand, hand
 * it to the injected logging service, execute it, then raise DbCommandExecuted. The event carries
 * the data store id given at construction and the raw result. It is raised before the result is
 * returned, so subscribers see each successful execution; if execution throws, no event is raised.
 */
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Model;
using QuareVel.DataStore.Contracts.Model;
using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using VistaDB.Provider;

namespace QuareVel.AdoNetCore.VistaDb.Services.Command;

/// <summary>
/// Service to execute db commands against a VistaDB data store.
/// </summary>
internal class VistaDbCommandExecutionService : IExecuteDbCommandService
{
    /// <summary>
    /// The service to log db commands.
    /// </summary>
    private readonly ILogDbCommandService _dbCommandLogService;

    /// <summary>
    /// The data store identifier.
    /// </summary>
    private readonly Guid _dataStoreId;

    /// <summary>
    /// Initializes an new instance of the <see cref="VistaDbCommandExecutionService"/> class.
    /// </summary>
    /// <param name="dbCommandLogService">The service to log db commands.</param>
    /// <param name="dataStoreId">The data store identifier.</param>
    /// <exception cref="ArgumentNullException">
    /// dbCommandLogService
    /// </exception>
    public VistaDbCommandExecutionService(ILogDbCommandService dbCommandLogService, Guid dataStoreId)
    {
        // A null log service is rejected here so that every execute method can call LogCommand
        // without checking; the data store id is stored once and stamped on every event raised.
        _dbCommandLogService = dbCommandLogService ?? throw new ArgumentNullException(nameof(dbCommandLogService));
        _dataStoreId = dataStoreId;
    }

    /// <summary>
    /// Raised after each completed execution; it may have no subscribers, which
    /// CallDbCommandExecutedHandle allows for.
    /// </summary>
    public event EventHandler<DbCommandExecutedEventArgs> DbCommandExecuted;

    /// <inheritdoc/>
    public IDataReader ExecuteReader(IDbCommand dbCommand, CommandBehavior commandBehavior)
    {
        // The pattern both checks the type and binds vistaDbCommand; because it runs before
        // logging, a non-VistaDB command is neither logged nor executed.
        if (dbCommand is not VistaDBCommand vistaDbCommand)
        {
            throw new InvalidOperationException("Parameter \"dbCommand\" is not of type \"VistaDBCommand\"");
        }

        _dbCommandLogService.LogCommand(vistaDbCommand);

        // Runs through the IDbCommand interface, while the other methods call the VistaDBCommand
        // directly.
        var dataReader = dbCommand.ExecuteReader(commandBehavior);
        // The event is raised before the null check below, so subscribers receive the result even
        // when it is null, and the caller then gets a DataStoreException.
        CallDbCommandExecutedHandle(dbCommand, dataReader, DbCommandExecutedOperation.Reader);
        return dataReader ?? throw new DataStoreException("Command execution failed and returned null.");
    }

    /// <inheritdoc/>
    public async Task<IDataReader> ExecuteReaderAsync(IDbCommand dbCommand, CommandBehavior commandBehavior, CancellationToken cancellationToken)
    {
        if (dbCommand is not VistaDBCommand vistaDbCommand)
        {
            throw new InvalidOperationException("Parameter \"dbCommand\" is not of type \"VistaDBCommand\"");
        }

        _dbCommandLogService.LogCommand(vistaDbCommand);

        // Only the provider call receives the token; the type check and LogCommand run
        // synchronously before it.
        var dataReader = await vistaDbCommand.ExecuteReaderAsync(commandBehavior, cancellationToken);
        CallDbCommandExecutedHandle(dbCommand, dataReader, DbCommandExecutedOperation.Reader);
        return dataReader ?? throw new DataStoreException("Command execution failed and returned null.");
    }

    /// <inheritdoc/>
    public int ExecuteNonQuery(IDbCommand dbCommand)
    {
        if (dbCommand is not VistaDBCommand vistaDbCommand)
        {
            throw new InvalidOperationException("Parameter \"dbCommand\" is not of type \"VistaDBCommand\"");
        }

        _dbCommandLogService.LogCommand(vistaDbCommand);            

        // The row count is boxed for the event and returned unchanged; no null check applies
        // because an int cannot be null.
        var affectedRows = vistaDbCommand.ExecuteNonQuery();
        CallDbCommandExecutedHandle(dbCommand, affectedRows);
        return affectedRows;
    }

    /// <inheritdoc/>
    public async Task<int> ExecuteNonQueryAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
    {
        if (dbCommand is not VistaDBCommand vistaDbCommand)
        {
            throw new InvalidOperationException("Parameter \"dbCommand\" is not of type \"VistaDBCommand\"");
        }

        _dbCommandLogService.LogCommand(vistaDbCommand);

        var affectedRows = await vistaDbCommand.ExecuteNonQueryAsync(cancellationToken);
        CallDbCommandExecutedHandle(dbCommand, affectedRows);
        return affectedRows;
    }

    /// <inheritdoc/>
    public object ExecuteScalar(IDbCommand dbCommand)
    {
        if (dbCommand is not VistaDBCommand vistaDbCommand)
        {
            throw new InvalidOperationException("Parameter \"dbCommand\" is not of type \"VistaDBCommand\"");
        }

        _dbCommandLogService.LogCommand(vistaDbCommand);            

        // A null scalar result is passed to subscribers and returned as is, unlike the reader
        // paths, which throw on null.
        var query = vistaDbCommand.ExecuteScalar();
        CallDbCommandExecutedHandle(dbCommand, query);
        return query;
    }

    /// <inheritdoc/>
    public async Task<object> ExecuteScalarAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
    {
        if (dbCommand is not VistaDBCommand vistaDbCommand)
        {
            throw new InvalidOperationException("Parameter \"dbCommand\" is not of type \"VistaDBCommand\"");
        }

        _dbCommandLogService.LogCommand(vistaDbCommand);          

        var query = await vistaDbCommand.ExecuteScalarAsync(cancellationToken);
        CallDbCommandExecutedHandle(dbCommand, query);
        return query;
    }

    /// <summary>
    /// The reader paths report the Reader operation; the non-query and scalar paths report
    /// CommandExecution.
    /// </summary>
    private void CallDbCommandExecutedHandle(IDbCommand dbCommand, object executionResultObject, DbCommandExecutedOperation operation = DbCommandExecutedOperation.CommandExecution)
    {
        // The default argument lets the non-query and scalar callers leave out the operation; for
        // example, ExecuteNonQuery affecting 3 rows produces args with Operation CommandExecution
        // and ExecutionResultObject 3.
        var eventArgs = new DbCommandExecutedEventArgs
        {
            DataStoreId = _dataStoreId,
            Operation = operation,
            Command = dbCommand,
            ExecutionResultObject = executionResultObject
        };
        // The null-conditional invoke skips raising when no handler is attached; handlers run
        // synchronously on the executing thread before the result is returned.
        DbCommandExecuted?.Invoke(this, eventArgs);
    }
}
