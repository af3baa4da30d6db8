/*
 * Turns a database command into an open data reader through the command execution service that a
 * subclass supplies, with a blocking and an awaitable variant. Both variants refuse a command
 * whose text is blank or whitespace before anything runs. Any failure during execution is logged
 * together with the command text and then rethrown unchanged, so callers still receive the
 * original exception.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.DataReader;

/// <inheritdoc />
public abstract class DataReaderCreationServiceBase : ICreateDataReaderService
{
    private readonly ILogger _logger;

    /// <summary>
    /// Contains the service to execute a database command which provide a reader.
    /// </summary>
    public abstract IExecuteDbCommandService? DbCommandExecutionService { get; }

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    protected DataReaderCreationServiceBase(ILogFactoryService logFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _logger = logFactoryService.Create(AdoNetCoreConstants.LoggerName);
    }

    /// <inheritdoc />
    /// <exception cref="InvalidOperationException"></exception>
    public IDataReader Create(IDbCommand dbCommand)
    {
        // Blank or whitespace-only text is refused here with an InvalidOperationException, before
        // the execution service is touched.
        if (string.IsNullOrWhiteSpace(dbCommand.CommandText))
        {
            throw new InvalidOperationException($"CommandText of {nameof(IDbCommand)} is empty!");
        }

        // The abstract property is evaluated on each access, so this check covers the value the
        // subclass returns for this call.
        if (DbCommandExecutionService == null)
        {
            throw new InvalidOperationException("A data reader can't be created since the DbCommandExecutionService is undefined.");
        }

        // Default behavior leaves the connection open when the reader is closed.
        var commandBehavior = CommandBehavior.Default;

        try
        {
            var reader = DbCommandExecutionService.ExecuteReader(dbCommand, commandBehavior);
            return reader;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while getting data reader for command \"" + dbCommand.CommandText + "\"");
            
            // A bare throw keeps the original stack trace, so logging adds context without
            // replacing the exception.
            throw;
        }
    }

    /// <inheritdoc />
    /// <exception cref="InvalidOperationException"></exception>
    public async Task<IDataReader> CreateAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(dbCommand.CommandText))
        {
            throw new InvalidOperationException($"CommandText of {nameof(IDbCommand)} is empty!");
        }
        
        var commandBehavior = CommandBehavior.Default;
        
        try
        {
            // The cancellation token is handed on to the execution service unchanged.
            var reader = await DbCommandExecutionService!.ExecuteReaderAsync(dbCommand, commandBehavior, cancellationToken);
            return reader;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while getting data reader for command \"" + dbCommand.CommandText + "\"");
            
            throw;
        }
    }
}
