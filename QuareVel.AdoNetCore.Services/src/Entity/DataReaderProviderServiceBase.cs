/*
 * Shared read path for the result readers. Get and GetAsync take a reader from the subclass's
 * DataReaderCreationService, pass it to the subclass's Read and dispose it afterwards. Any
 * exception from creating the reader or reading it is logged together with the failing command and
 * then rethrown unchanged.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataReader;
using QuareVel.AdoNetCore.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.AdoNetCore.Services.Entity;

/// <summary>
/// Runs a command through the data store's reader and hands the reader to Read. A failure is
/// logged together with the command and then rethrown.
/// </summary>
public abstract class DataReaderProviderServiceBase<TResult>
{
    private readonly ILogger _logger;
    private readonly ILogDbCommandService _logDbCommandService;
    /// <summary>
    /// Format text with one placeholder, which receives the element type being read.
    /// </summary>
    private readonly string _failureMessage;

    /// <summary>
    /// Creates the readers for the data store this service works on.
    /// </summary>
    public abstract ICreateDataReaderService DataReaderCreationService { get; }

    protected DataReaderProviderServiceBase(ILogFactoryService logFactoryService, ILogDbCommandService logDbCommandService, string failureMessage)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _logDbCommandService = logDbCommandService ?? throw new ArgumentNullException(nameof(logDbCommandService));
        _logger = logFactoryService.Create(AdoNetCoreConstants.LoggerName);
        _failureMessage = failureMessage;
    }

    public TResult Get(IDbCommand dbCommand)
    {
        try
        {
            // The reader is disposed as soon as Read returns, so Read must consume every row it
            // needs before returning rather than yield them lazily.
            using var reader = DataReaderCreationService.Create(dbCommand);
            return Read(reader);
        }
        catch (Exception e)
        {
            LogFailure(e, dbCommand);
            throw;
        }
    }

    public async Task<TResult> GetAsync(IDbCommand dbCommand, CancellationToken cancellationToken)
    {
        try
        {
            using var reader = await DataReaderCreationService.CreateAsync(dbCommand, cancellationToken);
            return Read(reader);
        }
        catch (Exception e)
        {
            LogFailure(e, dbCommand);
            throw;
        }
    }

    protected abstract TResult Read(IDataReader reader);

    private void LogFailure(Exception exception, IDbCommand dbCommand)
    {
        // The placeholder gets the first generic argument, such as T for IEnumerable<T> or
        // HashSet<T>, and otherwise TResult itself; the command is logged after the error.
        _logger.Error(exception, _failureMessage, typeof(TResult).GetGenericArguments().FirstOrDefault() ?? typeof(TResult));
        _logDbCommandService.LogCommand(dbCommand);
    }
}
