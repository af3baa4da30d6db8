using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.DatabaseSynchronizationManagement.Services;
using QuareVel.DatabaseSynchronizationManagement.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.DatabaseSynchronizationManagement;

/// <summary>
/// Provides functionality to manage synchronization jobs for databases.
/// </summary>
///
internal class DatabaseSynchronizationAddDataAccessService : IAddDatabaseSynchronizationDataAccessService
{
    #region private fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    #endregion

    #region constructor and destructor

    /// <summary>
    /// Creates a new instance of the <see cref="DatabaseSynchronizationAddDataAccessService"/> class.
    /// </summary>
    ///
    /// <param name="logFactoryService">
    /// A service to provide <see cref="ILogger{TPolicy}"/> objects.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// A service to provide <see cref="IProvideDataStoreFactoryService"/> objects.
    /// </param>
    ///
    /// <exception cref="ArgumentNullException">
    /// Parameter <paramref name="logFactoryService"/> must not be null or empty.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// Parameter <paramref name="dataStoreFactoryService"/> must not be null or empty.
    /// </exception>
    ///
    public DatabaseSynchronizationAddDataAccessService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    #endregion

    #region public methods

    /// <summary>
    /// Inserts new <see cref="DatabaseSynchronization"/>.
    /// </summary>
    ///
    public void Add(DatabaseSynchronization databaseSynchronization, Guid dataStoreId)
    {
        if (databaseSynchronization == null)
        {
            throw new ArgumentNullException(nameof(databaseSynchronization));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(dataStoreId);

        try
        {
            var command = GetDbCommand(databaseStoreService, databaseSynchronization);
            // The command is not explicitly bound to a transaction or connection here, unlike the
            // other services. The insert relies on GetInsertCommand doing that.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while storing new DatabaseSynchronization.");
            throw;
        }
    }

    /// <summary>
    /// Inserts new <see cref="DatabaseSynchronization"/>.
    /// </summary>
    ///
    public async Task AddAsync(DatabaseSynchronization databaseSynchronization, Guid dataStoreId, CancellationToken cancellationToken)
    {
        if (databaseSynchronization == null)
        {
            throw new ArgumentNullException(nameof(databaseSynchronization));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(dataStoreId);

        try
        {
            var command = GetDbCommand(databaseStoreService, databaseSynchronization);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while storing new DatabaseSynchronization async.");
            throw;
        }
    }
    #endregion

    #region methods, private

    /// <summary>
    /// Returns a <see cref="IDbCommand"/> to add a new <see cref="DatabaseSynchronization"/>.
    /// </summary>
    ///
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService,
        DatabaseSynchronization databaseSynchronization)
    {
        // These checks repeat the public guards so that the helper is safe to call from any future
        // caller.
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }
        if (databaseSynchronization == null)
        {
            throw new ArgumentNullException(nameof(databaseSynchronization));
        }

        var database = databaseStoreService.GetDataManipulationService<DatabaseSynchronization>();
        // UseAllColumns makes the insert write every mapped column of the entity, including ones
        // left at their default values.
        var command = database
            .UseAllColumns()
            .GetInsertCommand(databaseStoreService, databaseSynchronization);

        return command;
    }
    #endregion
}
