/*
 * Runs database commands as readers, non-queries or scalars, each in a blocking and an awaitable
 * form, and reports every execution through an event.
 */
using System.Data;
using QuareVel.AdoNetCore.Model;

namespace QuareVel.AdoNetCore.Contracts.Services.Command;

public interface IExecuteDbCommandService
{
    /// <summary>
    /// Raised after every execution, with the execution's result.
    /// </summary>
    event EventHandler<DbCommandExecutedEventArgs> DbCommandExecuted;

    IDataReader ExecuteReader(IDbCommand dbCommand, CommandBehavior commandBehavior);

    Task<IDataReader> ExecuteReaderAsync(IDbCommand dbCommand, CommandBehavior commandBehavior, CancellationToken cancellationToken);

    int ExecuteNonQuery(IDbCommand dbCommand);

    /// <summary>
    /// Only this asynchronous form lets the cancellation token default to none.
    /// </summary>
    Task<int> ExecuteNonQueryAsync(IDbCommand dbCommand, CancellationToken cancellationToken = default);

    /// <summary>
    /// The nullable return type allows a null scalar result.
    /// </summary>
    object? ExecuteScalar(IDbCommand dbCommand);

    Task<object?> ExecuteScalarAsync(IDbCommand dbCommand, CancellationToken cancellationToken);
}
