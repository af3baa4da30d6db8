/*
 * Fills a new DataSet by running a command through a data adapter that the subclass's adapter
 * creation service builds for it. The adapter is disposed in a finally block whether filling
 * succeeds or fails, and any failure is logged and then rethrown. The async variant runs the same
 * synchronous path on the thread pool.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Adapter;
using QuareVel.AdoNetCore.Contracts.Services.DataSet;
using QuareVel.AdoNetCore.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.DataSet;

/// <inheritdoc />
public abstract class DataSetCreationServiceBase : ICreateDataSetService
{
    private readonly ILogger _logger;

    /// <summary>
    /// Provides service to create adapter object for database related tasks.
    /// </summary>
    protected abstract ICreateDataAdapterService DataAdapterCreationService { get; }

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    protected DataSetCreationServiceBase(ILogFactoryService logFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _logger = logFactoryService.Create(AdoNetCoreConstants.LoggerName);
    }

    /// <inheritdoc />
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    public System.Data.DataSet Create(IDbCommand dbCommand)
    {
        if (dbCommand == null)
        {
            throw new ArgumentNullException(nameof(dbCommand));
        }
        
        if (DataAdapterCreationService == null)
        {
            throw new InvalidOperationException("DataSet can't be created because no data adapter has been defined.");
        }
        
        // Declared outside the try so the finally block can dispose it; if creating the adapter
        // throws, it stays null and disposal is skipped.
        IDataAdapter? adapter = null;
        var dataSet = new System.Data.DataSet();
        
        try 
        {
            adapter = DataAdapterCreationService.Create(dbCommand);
            // Fill adds one DataTable to the set for each result set the command returns.
            adapter.Fill(dataSet);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while creating DataSet");
            throw;
        }
        finally 
        {
            (adapter as IDisposable)?.Dispose();
        }

        return dataSet;
    }

    /// <inheritdoc />
    public async Task<System.Data.DataSet> CreateAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
    {
        // The token only prevents the work from starting if it is already cancelled; a Create call
        // that is already running does not observe it.
        var dataSet = await Task.Run(() => Create(dbCommand), cancellationToken);

        return dataSet ?? new System.Data.DataSet();
    }
}
