using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.NurseryTypes;

/// <summary>
///     Represents a service to add a new <see cref="NurseryType"/> in a repository.
/// </summary>
internal class AddNurseryTypeDataAccessService : IAddNurseryTypesDataAccessService
{
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILogger _logger;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    /// <summary>
    ///     Initializes a new instance of the <see cref="AddNurseryTypeDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">
    /// Instance of type <see cref="ILogFactoryService" /> to create loggers for different platforms
    /// for the application globally.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// Instance of type <see cref="IProvideDataStoreFactoryService"/> to provide a repository service.<br />
    /// If the parameter is <b>null</b> an <seealso cref="ArgumentNullException" /> will be thrown.
    /// </param>
    /// <param name="dateTimeInformationService">
    /// The instance of type <see cref="IProvideDateTimeInformation"/> to access date time information.</br>
    /// If the parameter is <b>null</b> an <seealso cref="ArgumentNullException" /> will be thrown.
    /// </param>
    public AddNurseryTypeDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDateTimeInformation dateTimeInformationService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    ///     Adds a nursery type to the repository.
    /// </summary>
    /// <param name="nurseryType">
    ///     Instance of type <see cref="NurseryType"/>.<br />
    ///     If the parameter is <b>null</b> it will cause the exception <seealso cref="ArgumentNullException"/>.
    /// </param>
    public void Add(NurseryType nurseryType)
    {
        if (nurseryType == null)
        {
            throw new ArgumentNullException(nameof(nurseryType));
        }

        // The data store is obtained before the try block, so a failure to start it is not logged
        // here and reaches the caller unchanged.
        IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // A creation time already set by the caller is kept; only the default
            // DateTime.MinValue is replaced by the current time.
            nurseryType.Created = nurseryType.Created != DateTime.MinValue ? nurseryType.Created : _dateTimeInformationService.Now;
            // Modified is always overwritten, so it becomes the value that a later change must
            // match in its concurrency check.
            nurseryType.Modified = _dateTimeInformationService.Now;

            // Created and Modified are set before the command is built because the insert takes
            // its values from the entity.
            IDbCommand dbCommand = GetDbCommand(dataStoreService, nurseryType);
            dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while storing new nursery type.");
            // The exception is rethrown after logging so callers still see the original failure
            // and stack.
            throw;
        }
    }

    /// <summary>
    ///     Adds a nursery type to the repository.
    /// </summary>
    /// <param name="nurseryType">
    ///     Instance of type <see cref="NurseryType"/>.<br />
    ///     If the parameter is <b>null</b> it will cause the exception <seealso cref="ArgumentNullException"/>.
    /// </param>
    /// <param name="cancellationToken">
    ///     Instance of <see cref="CancellationToken"/> to finish the task.
    /// </param>
    public async Task AddAsync(NurseryType nurseryType, CancellationToken cancellationToken)
    {
        if (nurseryType == null)
        {
            throw new ArgumentNullException(nameof(nurseryType));
        }

        IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // Same rule as the synchronous path: a preset creation time survives, MinValue is
            // replaced.
            nurseryType.Created = nurseryType.Created != DateTime.MinValue ? nurseryType.Created : _dateTimeInformationService.Now;
            nurseryType.Modified = _dateTimeInformationService.Now;

            IDbCommand dbCommand = GetDbCommand(dataStoreService, nurseryType);
            await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while storing new nursery type (async).");
            throw;
        }
    }

    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, NurseryType nurseryType)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (nurseryType == null)
        {
            throw new ArgumentNullException(nameof(nurseryType));
        }

        IProvideDataManipulationCommandService<NurseryType> dmlCommandService = databaseStoreService.GetDataManipulationService<NurseryType>();
        // All columns are inserted, including Id, so the entity must carry its identifier before
        // Add is called.
        IDbCommand dbCommand = dmlCommandService.UseAllColumns().GetInsertCommand(databaseStoreService, nurseryType);

        return dbCommand;
    }
}
