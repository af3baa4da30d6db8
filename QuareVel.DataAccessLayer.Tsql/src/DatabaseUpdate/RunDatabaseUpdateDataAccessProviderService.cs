using QuareVel.AdoNetCore.Contracts.Services.DatabaseUpdate;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.DatabaseUpdate;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.DatabaseUpdate;

/// <summary>
/// Provides functionality to run database update scripts.
/// </summary>
///
internal class RunDatabaseUpdateDataAccessProviderService : IProvideRunDatabaseUpdateDataAccessService
{
    #region private fields

    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideDataStoreConnectionInformationService _provideDataStoreConnectionInformationService;
    #endregion

    #region constructor and destructor

    /// <summary>
    /// Creates a new instance of the <see cref="RunDatabaseUpdateDataAccessProviderService"/> class.
    /// </summary>
    ///
    /// <param name="logFactoryService">
    /// A service to provide <see cref="ILogger{TPolicy}"/> objects.
    /// </param>
    /// <param name="typeResolverService">
    /// A service to provide type instances.
    /// </param>
    /// <param name="dataStoreStorageTypeService">
    /// A service to provide <see cref="IProvideDataStoreConnectionInformationService"/> objects.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// A service to provide <see cref="IProvideDataStoreFactoryService"/> objects.
    /// </param>
    ///
    /// <exception cref="ArgumentNullException">
    /// Parameter <paramref name="logFactoryService"/> must not be null or empty.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// Parameter <paramref name="dataStoreStorageTypeService"/> must not be null or empty.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// Parameter <paramref name="dataStoreFactoryService"/> must not be null or empty.
    /// </exception>
    ///
    public RunDatabaseUpdateDataAccessProviderService(ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideConnectionInformationStorageTypeService dataStoreStorageTypeService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (dataStoreStorageTypeService == null)
        {
            throw new ArgumentNullException(nameof(dataStoreStorageTypeService));
        }
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        // The connection-information service is resolved once, by the storage type reported at
        // construction time. It is not re-resolved per call.
        _provideDataStoreConnectionInformationService = typeResolverService
            .Resolve<IProvideDataStoreConnectionInformationService>(dataStoreStorageTypeService.Get());

        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    #endregion

    #region public methods

    /// <summary>
    /// Runs a database update to the target database.
    /// </summary>
    ///
    public bool RunDatabaseUpdate(Guid dataStoreId)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(dataStoreId);
        try
        {
            // A missing connection record and a record without a provider ID both end in the same
            // InvalidOperationException, and that exception is logged and rethrown below.
            var providerId = _provideDataStoreConnectionInformationService.Load(dataStoreId)?.ProviderId;
            if (!providerId.HasValue)
            {
                throw new InvalidOperationException($"No database provider ID for data store \"{dataStoreId}\".");
            }

            // The script generator is chosen per provider ID, so each database provider supplies
            // its own update SQL.
            var scriptGenerator = _typeResolverService.Resolve<IProvideDatabaseUpdateScriptGenerationService>(providerId);

            var sqlScript = scriptGenerator.GetUpdateScript(dataStoreId);

            // The entire generated script runs as one text command. The method returns true only
            // when it completes, because failures throw instead of returning false.
            var updateCommand = databaseStoreService.GetDbCommandCreationService().Create(sqlScript, System.Data.CommandType.Text);
            databaseStoreService.AssignTransactionOrConnection(updateCommand);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(updateCommand);
            return true;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while running database update script.");
            throw;
        }
    }

    /// <summary>
    /// Runs a database update to the target database async.
    /// </summary>
    ///
    public async Task<bool> RunDatabaseUpdateAsync(Guid dataStoreId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(dataStoreId);
        try
        {
            var providerId = _provideDataStoreConnectionInformationService.Load(dataStoreId)?.ProviderId;
            if (!providerId.HasValue)
            {
                throw new InvalidOperationException($"No database provider ID for data store \"{dataStoreId}\" (async).");
            }

            var scriptGenerator = _typeResolverService.Resolve<IProvideDatabaseUpdateScriptGenerationService>(providerId);

            var sqlScript = scriptGenerator.GetUpdateScript(dataStoreId);

            var updateCommand = databaseStoreService.GetDbCommandCreationService().Create(sqlScript, System.Data.CommandType.Text);
            databaseStoreService.AssignTransactionOrConnection(updateCommand);
            // The async variant differs only in awaiting execution with the cancellation token.
            // Provider lookup and script generation still run synchronously.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateCommand, cancellationToken);
            return true;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while running database update script (async).");
            throw;
        }
    }
    #endregion
}
