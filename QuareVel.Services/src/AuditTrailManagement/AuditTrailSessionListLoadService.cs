namespace QuareVel.AuditTrailManagement;

/// <summary>
/// Represents a service that can load a list of audit trail sessions (scoped).
/// </summary>
internal class AuditTrailSessionListLoadService: AuditTrail.Business.Contracts.Services.ILoadAuditTrailSessionListService
{
    /// <summary>
    /// The logger. This field is read-only.
    /// </summary>
    private readonly Logger.Contracts.Services.ILogger _logger;

    /// <summary>
    /// Provides a factory for data stores. This field is read-only.
    /// </summary>
    private readonly DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// Provides a service to load a list of audit trail sessions. This field is read-only.
    /// </summary>
    private readonly AuditTrail.DataAccessLayer.Contracts.Services.ILoadAuditTrailSessionListDataAccessService _loadAuditTrailSessionListDataAccessService;


    /// <summary>
    /// Initializes a new instance of the type.
    /// </summary>
    /// <param name="logFactoryService">
    /// Provides a service to create logger instances. This parameter can not be <b>null</b>.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// Provides a factory for data stores. This parameter can not be <b>null</b>.
    /// </param>
    /// <param name="loadAuditTrailSessionListDataAccessService">
    /// Provides a service to load a list of audit trail sessions. This parameter can not be <b>null</b>.
    /// </param>
    public AuditTrailSessionListLoadService(Logger.Contracts.Services.ILogFactoryService logFactoryService, DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService, AuditTrail.DataAccessLayer.Contracts.Services.ILoadAuditTrailSessionListDataAccessService loadAuditTrailSessionListDataAccessService)
    {
        // The factory is only used to create the logger, so it is checked here rather than being
        // stored in a field.
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        this._loadAuditTrailSessionListDataAccessService = loadAuditTrailSessionListDataAccessService ?? throw new ArgumentNullException(nameof(loadAuditTrailSessionListDataAccessService));

        // The logger is created last, after every dependency has passed its null check.
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }


    /// <summary>
    /// Loads a list of audit trail sessions.
    /// </summary>
    /// <returns>
    /// Returns a list of audit trail sessions.
    /// </returns>
    /// <exception cref="DataStore.Contracts.Exceptions.DatabaseNotFoundException">
    /// Thrown when the database is not found.
    /// </exception>
    /// <exception cref="DataStore.Contracts.Exceptions.SqlExecutionFailedException">
    /// Thrown when the execution of an SQL command failed.
    /// </exception>
    public IEnumerable<AuditTrail.Contracts.Model.AuditTrailSession> Load()
    {
        // The store is fetched outside the try block, so a failure to get it is neither rolled
        // back nor logged here; it propagates directly to the caller.
        var databaseStoreService = this._dataStoreFactoryService.Get<DataStore.Contracts.Services.IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

        try
        {
            // Start must come first so the read runs inside the store's transaction; Commit and
            // Rollback both act on the transaction opened here.
            databaseStoreService.Start();
            var result = this._loadAuditTrailSessionListDataAccessService.LoadAuditTrailSessions();
            // The result is returned only after Commit, so a caller never receives data from a
            // read whose transaction failed to complete.
            databaseStoreService.Commit();
            return result;
        }
        catch (Exception exp)
        {
            // Any exception, including one thrown by Start or Commit, leads to a rollback before
            // logging; the bare throw then rethrows it with its original stack trace.
            databaseStoreService.Rollback();
            this._logger.Error(exp, "Failure while loading audit trail sessions.");
            throw;
        }
    }

    /// <summary>
    /// Loads a list of audit trail sessions (asynchronously).
    /// </summary>
    /// <param name="cancellationToken">
    /// Provides a token to cancel the operation. This parameter can not be <b>null</b>.
    /// </param>
    /// <returns>
    /// Returns a list of audit trail sessions.
    /// </returns>
    /// <exception cref="DataStore.Contracts.Exceptions.DatabaseNotFoundException">
    /// Thrown when the database is not found.
    /// </exception>
    /// <exception cref="DataStore.Contracts.Exceptions.SqlExecutionFailedException">
    /// Thrown when the execution of an SQL command failed.
    /// </exception>
    public async Task<IEnumerable<AuditTrail.Contracts.Model.AuditTrailSession>> LoadAsync(CancellationToken cancellationToken)
    {
        var databaseStoreService = this._dataStoreFactoryService.Get<DataStore.Contracts.Services.IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

        try
        {
            databaseStoreService.Start();
            // The token is passed only to the data access call; Start, Commit and Rollback run
            // without it, so cancellation surfaces as an exception from this await and goes
            // through the rollback path.
            var result = await this._loadAuditTrailSessionListDataAccessService.LoadAuditTrailSessionsAsync(cancellationToken);
            databaseStoreService.Commit();
            return result;
        }
        catch (Exception exp)
        {
            databaseStoreService.Rollback();
            this._logger.Error(exp, "Failure while loading audit trail sessions (async).");
            throw;
        }
    }
}
