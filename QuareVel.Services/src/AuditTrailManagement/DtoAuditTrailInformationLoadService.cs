namespace QuareVel.AuditTrailManagement;

/// <summary>
/// Represents a service that can load a list of DTO audit trail information instances (scoped).
/// </summary>
internal class DtoAuditTrailInformationLoadService: AuditTrail.Business.Contracts.Services.ILoadDtoAuditTrailInformationService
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
    /// Provides a service to load a list of audit trail data entries. This field is read-only.
    /// </summary>
    private readonly AuditTrail.DataAccessLayer.Contracts.Services.ILoadAuditTrailDataEntryListDataAccessService _loadAuditTrailDataEntryListDataAccessService;

    /// <summary>
    /// Provides a service to load a list of audit trail entity fields. This field is read-only.
    /// </summary>
    private readonly AuditTrail.DataAccessLayer.Contracts.Services.ILoadAuditTrailEntityFieldListDataAccessService _loadAuditTrailEntityFieldListDataAccessService;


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
    /// <param name="loadAuditTrailDataEntryListDataAccessService">
    /// Provides a service to load a list of audit trail data entries. This parameter can not be <b>null</b>.
    /// </param>
    /// <param name="loadAuditTrailEntityFieldListDataAccessService">
    /// Provides a service to load a list of audit trail entity fields. This parameter can not be <b>null</b>.
    /// </param>
    public DtoAuditTrailInformationLoadService(Logger.Contracts.Services.ILogFactoryService logFactoryService, DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService, AuditTrail.DataAccessLayer.Contracts.Services.ILoadAuditTrailSessionListDataAccessService loadAuditTrailSessionListDataAccessService, AuditTrail.DataAccessLayer.Contracts.Services.ILoadAuditTrailDataEntryListDataAccessService loadAuditTrailDataEntryListDataAccessService, AuditTrail.DataAccessLayer.Contracts.Services.ILoadAuditTrailEntityFieldListDataAccessService loadAuditTrailEntityFieldListDataAccessService)
    {
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        this._loadAuditTrailSessionListDataAccessService = loadAuditTrailSessionListDataAccessService ?? throw new ArgumentNullException(nameof(loadAuditTrailSessionListDataAccessService));
        this._loadAuditTrailDataEntryListDataAccessService = loadAuditTrailDataEntryListDataAccessService ?? throw new ArgumentNullException(nameof(loadAuditTrailDataEntryListDataAccessService));
        this._loadAuditTrailEntityFieldListDataAccessService = loadAuditTrailEntityFieldListDataAccessService ?? throw new ArgumentNullException(nameof(loadAuditTrailEntityFieldListDataAccessService));

        this._logger = logFactoryService.Create(Constants.LoggerName);
    }


    /// <summary>
    /// Loads a list of DTO audit trail information.
    /// </summary>
    /// <returns>
    /// Returns a list of DTO audit trail information.
    /// </returns>
    /// <exception cref="DataStore.Contracts.Exceptions.DatabaseNotFoundException">
    /// Thrown when the database is not found.
    /// </exception>
    /// <exception cref="DataStore.Contracts.Exceptions.SqlExecutionFailedException">
    /// Thrown when the execution of an SQL command failed.
    /// </exception>
    public IEnumerable<AuditTrail.Contracts.Model.DtoAuditTrailInformation> Load()
    {
        // The store is fetched outside the try block, so a failure to get it is not rolled back or
        // logged here.
        var databaseStoreService = this._dataStoreFactoryService.Get<DataStore.Contracts.Services.IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

        try
        {
            // All three reads share the transaction started here, so sessions, entries and fields
            // come from one consistent snapshot before anything is combined.
            databaseStoreService.Start();

            // Load the data sessions.
            var sessions = this._loadAuditTrailSessionListDataAccessService.LoadAuditTrailSessions().ToList();

            // Load the data entries.
            var sessionIds = sessions.Where(s => s is not null).Select(s => s.Id);
            // The session ids are a deferred query over the materialized list, so they are
            // evaluated by the data access call itself while the transaction is still open. Null
            // sessions are skipped so that reading Id cannot throw.
            var entries = this._loadAuditTrailDataEntryListDataAccessService.LoadAuditTrailDataEntriesBySessionIds(sessionIds).ToList();

            // Load the data entry fields.
            var dataEntryIds = entries.Where(de => de is not null).Select(de => de.Id);
            // Fields are loaded only for the entries just read, so the three reads stay consistent
            // within one transaction. Example: 2 sessions with 3 entries give one field query for
            // those 3 entry ids.
            var fields = this._loadAuditTrailEntityFieldListDataAccessService.LoadAuditTrailEntityFieldsByDataEntryIds(dataEntryIds).ToList();

            // Complete the transaction.
            databaseStoreService.Commit();

            // Combine the loaded data.
            var dtoDataEntries = entries.Where(de => de is not null)
                                        .GroupJoin(inner: fields,
                                                    outerKeySelector: de => de.Id,
                                                    innerKeySelector: f => f.DataEntryId,
                                                    resultSelector: (de, f) => new AuditTrail.Contracts.Model.DtoAuditTrailDataEntry(de) { Fields = f ?? [] });

            // GroupJoin keeps every non-null session, even one without entries, which then gets an
            // empty Entries sequence; entries whose SessionId matches no loaded session are
            // dropped. The same holds for entries and their fields. The ?? fallbacks only guard
            // the group argument.
            var result = sessions.Where(d => d is not null)
                                 .GroupJoin(inner: dtoDataEntries,
                                            outerKeySelector: s => s.Id,
                                            innerKeySelector: e => e.SessionId,
                                            resultSelector: (s, es) => new AuditTrail.Contracts.Model.DtoAuditTrailInformation { Session = s, Entries = es ?? new List<AuditTrail.Contracts.Model.DtoAuditTrailDataEntry>() });
            // The combined result is a deferred query built over lists that were materialized
            // before Commit, so enumerating it later runs no further store access; the joins are
            // computed again on each enumeration.
            return result;
        }
        catch (Exception exp)
        {
            // A failure in any of the three reads or in Commit rolls back the whole transaction,
            // so no partial set of sessions, entries and fields is returned.
            databaseStoreService.Rollback();
            this._logger.Error(exp, "Failure while loading audit trail data entries.");
            throw;
        }
    }

    /// <summary>
    /// Loads a list of DTO audit trail information (asynchronously).
    /// </summary>
    /// <param name="cancellationToken">
    /// Provides a token to cancel the operation. This parameter can not be <b>null</b>.
    /// </param>
    /// <returns>
    /// Returns a list of DTO audit trail information.
    /// </returns>
    /// <exception cref="DataStore.Contracts.Exceptions.DatabaseNotFoundException">
    /// Thrown when the database is not found.
    /// </exception>
    /// <exception cref="DataStore.Contracts.Exceptions.SqlExecutionFailedException">
    /// Thrown when the execution of an SQL command failed.
    /// </exception>
    public async Task<IEnumerable<AuditTrail.Contracts.Model.DtoAuditTrailInformation>> LoadAsync(CancellationToken cancellationToken)
    {
        var databaseStoreService = this._dataStoreFactoryService.Get<DataStore.Contracts.Services.IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

        try
        {
            databaseStoreService.Start();

            // Load the data sessions.
            var sessions = (await this._loadAuditTrailSessionListDataAccessService.LoadAuditTrailSessionsAsync(cancellationToken)).ToList();

            // Load the data entries.
            var sessionIds = sessions.Where(s => s is not null).Select(s => s.Id);
            // Each await depends on the ids from the previous read, so the three queries must run
            // in this order and cannot be run in parallel.
            var entries = (await this._loadAuditTrailDataEntryListDataAccessService.LoadAuditTrailDataEntriesBySessionIdsAsync(sessionIds, cancellationToken)).ToList();

            // Load the data entry fields.
            var dataEntryIds = entries.Where(de => de is not null).Select(de => de.Id);
            var fields = (await this._loadAuditTrailEntityFieldListDataAccessService.LoadAuditTrailEntityFieldsByDataEntryIdsAsync(dataEntryIds, cancellationToken)).ToList();

            // Complete the transaction.
            databaseStoreService.Commit();

            // Combine the loaded data.
            var dtoDataEntries = entries.Where(d => d is not null)
                                        .GroupJoin(inner: fields,
                                                   outerKeySelector: de => de.Id,
                                                   innerKeySelector: f => f.DataEntryId,
                                                   resultSelector: (de, f) => new AuditTrail.Contracts.Model.DtoAuditTrailDataEntry(de) { Fields = f ?? [] });

            // This join mirrors the synchronous Load, so the two methods must be changed together
            // to keep their results identical.
            var result = sessions.Where(d => d is not null)
                                 .GroupJoin(inner: dtoDataEntries,
                                            outerKeySelector: s => s.Id,
                                            innerKeySelector: e => e.SessionId,
                                            resultSelector: (s, es) => new AuditTrail.Contracts.Model.DtoAuditTrailInformation { Session = s, Entries = es ?? new List<AuditTrail.Contracts.Model.DtoAuditTrailDataEntry>() });
            return result;
        }
        catch (Exception exp)
        {
            // Cancellation from any of the three awaits lands here too, so a cancelled load is
            // rolled back and logged as an error.
            databaseStoreService.Rollback();
            this._logger.Error(exp, "Failure while loading audit trail data entries (async).");
            throw;
        }
    }
}
