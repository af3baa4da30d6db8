/*
 * Executes ADO.NET commands against SQL Server as a reader, a non-query or a scalar call, each
 * with a sync and an async variant. Every method keeps the same order: accept only a SqlCommand,
 * log it through the injected logging service, execute it, then raise DbCommandExecuted tagged
 * with the data store id. Reader calls tag the event as Reader and the others as CommandExecution.
 * A command that throws is still logged but raises no event.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using System.Threading.Tasks;
using System.Threading;
using QuareVel.AdoNetCore.Model;
using QuareVel.DataStore.Contracts.Model;

namespace QuareVel.AdoNetCore.SqlServer.Services.Command;

internal class
	SqlServerDbCommandExecutionService : IExecuteDbCommandService
{
	private readonly ILogDbCommandService _logDbCommandService;
	/// <summary>
	/// Fixed at construction and copied into every DbCommandExecuted event.
	/// </summary>
	private readonly Guid _dataStoreId;

	public SqlServerDbCommandExecutionService(ILogDbCommandService logDbCommandService,
		Guid dataStoreId)
	{
		_logDbCommandService = logDbCommandService ??
		                       throw new ArgumentNullException(
			                       nameof(logDbCommandService));
		_dataStoreId = dataStoreId;
	}

	/// <summary>
	/// Raised synchronously on the caller's thread after each successful execution; a handler
	/// exception reaches the caller even though the command has already run.
	/// </summary>
	public event EventHandler<DbCommandExecutedEventArgs> DbCommandExecuted;

	public IDataReader ExecuteReader(IDbCommand dbCommand,
		CommandBehavior commandBehavior)
	{
		// The pattern also fails for null, so a null command gets InvalidOperationException, not
		// ArgumentNullException.
		if (dbCommand is SqlCommand sqlCommand)
		{
			// Logging comes before execution, so the command is recorded even if executing it
			// throws.
			_logDbCommandService.LogCommand(dbCommand);

			IDataReader result = dbCommand.ExecuteReader(commandBehavior);

			// The event fires before the null check, so handlers can receive a null result ahead
			// of the DataStoreException.
			CallDbCommandExecutedHandle(dbCommand, result, DbCommandExecutedOperation.Reader);

			return result ??
			       throw new DataStoreException(
				       "Command execution failed and returned null.");
		}

		throw new InvalidOperationException(
			"Parameter \"dbCommand\" is not of type \"SqlCommand\"");
	}

	public async Task<IDataReader> ExecuteReaderAsync(IDbCommand dbCommand, 
		CommandBehavior commandBehavior, CancellationToken cancellationToken)
	{
		if (dbCommand is SqlCommand sqlCommand)
		{
			_logDbCommandService.LogCommand(sqlCommand);

			// A cancelled token surfaces from the await as an exception, so a cancelled call is
			// logged but raises no event.
			SqlDataReader result = await sqlCommand.ExecuteReaderAsync(commandBehavior, cancellationToken);

			CallDbCommandExecutedHandle(dbCommand, result, DbCommandExecutedOperation.Reader);

			return result ??
			       throw new DataStoreException(
				       "Command execution failed and returned null (async).");
		}

		throw new InvalidOperationException(
			"Parameter \"dbCommand\" is not of type \"SqlCommand\"");
	}

	public int ExecuteNonQuery(IDbCommand dbCommand)
	{
		if (dbCommand is SqlCommand sqlCommand)
		{
			_logDbCommandService.LogCommand(sqlCommand);

			int result = sqlCommand.ExecuteNonQuery();

			// The affected-row count is boxed into ExecutionResultObject, and the operation takes
			// its CommandExecution default.
			CallDbCommandExecutedHandle(dbCommand, result);

			return result;
		}

		throw new InvalidOperationException(
			"Parameter \"dbCommand\" is not of type \"SqlCommand\"");
	}

	public async Task<int> ExecuteNonQueryAsync(IDbCommand dbCommand,
		CancellationToken cancellationToken)
	{
		if (dbCommand is SqlCommand sqlCommand)
		{
			_logDbCommandService.LogCommand(sqlCommand);

			int result = await sqlCommand.ExecuteNonQueryAsync(cancellationToken);

			CallDbCommandExecutedHandle(dbCommand, result);

			return result;
		}

		throw new InvalidOperationException(
			"Parameter \"dbCommand\" is not of type \"SqlCommand\"");
	}

	public object? ExecuteScalar(IDbCommand dbCommand)
	{
		if (dbCommand is SqlCommand sqlCommand)
		{
			_logDbCommandService.LogCommand(sqlCommand);

			// ExecuteScalar yields the first column of the first row; the result is null when no
			// rows come back and DBNull.Value for a SQL NULL, and either is passed through
			// unchanged.
			object? result = sqlCommand.ExecuteScalar();

			CallDbCommandExecutedHandle(dbCommand, result);

			return result;
		}

		throw new InvalidOperationException(
			"Parameter \"dbCommand\" is not of type \"SqlCommand\"");
	}

	public async Task<object?> ExecuteScalarAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
	{
		if (dbCommand is SqlCommand sqlCommand)
		{
			_logDbCommandService.LogCommand(sqlCommand);

			object? result = 
				await sqlCommand.ExecuteScalarAsync(cancellationToken);

			CallDbCommandExecutedHandle(dbCommand, result);

			return result;
		}

		throw new InvalidOperationException(
			"Parameter \"dbCommand\" is not of type \"SqlCommand\"");
	}

	/// <summary>
	/// Builds the event args and invokes DbCommandExecuted; with no subscribers the
	/// null-conditional makes this a no-op, though the args object is still allocated.
	/// </summary>
	private void CallDbCommandExecutedHandle(IDbCommand dbCommand, object? executionResultObject, DbCommandExecutedOperation operation = DbCommandExecutedOperation.CommandExecution)
	{
		// Call event
		DbCommandExecutedEventArgs e = new()
		{
			DataStoreId = _dataStoreId,
			Operation = operation,
			Command = dbCommand,
			ExecutionResultObject = executionResultObject
		};

		DbCommandExecuted?.Invoke(this, e);
	}
}
