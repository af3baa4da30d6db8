/*
 * Creates VistaDB connections from a connection string, either unopened or opened synchronously or
 * asynchronously. Both open variants build on Get. A failure while creating or opening a
 * connection is logged and then rethrown unchanged.
 */
using QuareVel.AdoNetCore.Contracts.Services.Connection;
using QuareVel.AdoNetCore.VistaDb.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using VistaDB.Provider;

namespace QuareVel.AdoNetCore.VistaDb.Services.Connection;

/// <summary>
/// Service to provide connections to a VistaDB database file.
/// </summary>
internal class VistaDbConnectionProviderService : IProvideDbConnectionService
{
    private readonly ILogger _logger;

    public VistaDbConnectionProviderService(ILogFactoryService logFactoryService)
    {
        _logger = logFactoryService.Create(AdoNetCoreVistaDbConstants.LoggerName);
    }

    public IDbConnection Get(string connectionString)
    {
        // An empty string is rejected with the same ArgumentNullException as null.
        if (string.IsNullOrEmpty(connectionString))
        {
            throw new ArgumentNullException(nameof(connectionString));
        }

        try
        {
            // The connection comes back closed; the caller owns it and must open and dispose it.
            return new VistaDBConnection(connectionString);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while creating VistaDB database connection.");
            throw;
        }
    }

    /// <inheritdoc/>
    public IDbConnection GetOpen(string connectionString)
    {
        var connection = Get(connectionString);

        try
        {
            // When opening fails, the exception propagates after logging, so the caller receives
            // no connection.
            connection.Open();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while opening VistaDB database connection.");
            throw;
        }

        return connection;
    }

    /// <inheritdoc/>
    public async Task<IDbConnection> GetOpenAsync(string connectionString, CancellationToken cancellationToken)
    {
        // The cast holds because Get creates a VistaDBConnection, and it gives access to OpenAsync
        // with the cancellation token.
        var connection = (VistaDBConnection)Get(connectionString);

        try
        {
            await connection.OpenAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while opening VistaDB database connection async.");
            throw;
        }

        return connection;
    }
}
