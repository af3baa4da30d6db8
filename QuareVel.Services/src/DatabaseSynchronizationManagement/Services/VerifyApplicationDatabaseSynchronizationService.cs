/*
 * Checks that three application data stores, keyed as patient and tests, configurations and audit
 * trail, hold database synchronization records that share one Id. The public methods call a
 * private initialization step. That step resolves one data store service per key and loads each
 * store's record inside its own Start and Commit pair. When all three records are missing, it
 * writes one freshly generated record to each distinct store. A DataStoreException at any step
 * rolls back the current store, is logged and makes the result false, while any other exception is
 * rolled back, logged and rethrown; the synchronous and asynchronous paths follow the same
 * sequence.
 */
using QuareVel.DatabaseSynchronizationManagement.Contracts.Services;
using QuareVel.DatabaseSynchronizationManagement.Model;
using QuareVel.DataAccessLayer.Contracts.DatabaseSynchronizationManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DatabaseSynchronizationManagement.Services;

/// <summary>
/// Keeps no per-call state beyond its injected services, so every verification call reads all three
/// records from the stores again.
/// </summary>
internal class VerifyApplicationDatabaseSynchronizationService : IVerifyApplicationDatabaseSynchronizationService
{
    private readonly ILogger _logger;
    /// <summary>
    /// Resolves the per-store IProvideDataStoreService by a DependencyRegistrationServices key; the
    /// same three keys are passed to the load and add services so each call targets the matching
    /// store.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IAddDatabaseSynchronizationDataAccessService _addDatabaseSynchronizationDataAccessService;
    /// <summary>
    /// Supplies Load and LoadAsync for a store's record, and AreSameDataStore, which decides
    /// whether a write during first-run initialization is skipped.
    /// </summary>
    private readonly ILoadDatabaseSynchronizationDataAccessService _loadDatabaseSynchronizationDataAccessService;

    /// <summary>
    /// All four dependencies are required; logFactoryService is checked first, so when several
    /// arguments are null the exception names that one.
    /// </summary>
    public VerifyApplicationDatabaseSynchronizationService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IAddDatabaseSynchronizationDataAccessService addDatabaseSynchronizationDataAccessService,
        ILoadDatabaseSynchronizationDataAccessService loadDatabaseSynchronizationDataAccessService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _addDatabaseSynchronizationDataAccessService = addDatabaseSynchronizationDataAccessService ?? throw new ArgumentNullException(nameof(addDatabaseSynchronizationDataAccessService));
        _loadDatabaseSynchronizationDataAccessService = loadDatabaseSynchronizationDataAccessService ?? throw new ArgumentNullException(nameof(loadDatabaseSynchronizationDataAccessService));

        // The logger is created only after every argument check has passed, using the shared
        // Constants.LoggerName.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Returns true only when initialization succeeded and all three records exist with one common
    /// Id; a data store failure while loading or adding yields false rather than an exception.
    /// </summary>
    public bool VerifyApplicationDatabasesSynchronization()
    {
        // The nested tuple splits into the success flag and the three records, in the order
        // patient and tests, configurations, audit trail.
        var (dataInitialized, (patientAndTestsDatabaseSynchronization, configurationsDatabaseSynchronization, aTrailDatabaseSynchronization)) = VerifyInitialization();

        if (!dataInitialized)
        {
            return false;
        }

        // Each record is checked for null before its Id is read.
        if (patientAndTestsDatabaseSynchronization is null)
        {
            return false;
        }

        if (configurationsDatabaseSynchronization is null)
        {
            return false;
        }

        // The first two Ids are compared before the audit trail record is null-checked, and the
        // result is used only after that check passes.
        var idsEqual = patientAndTestsDatabaseSynchronization.Id == configurationsDatabaseSynchronization.Id;

        if (aTrailDatabaseSynchronization is null)
        {
            return false;
        }

        // Both comparisons go through the configurations Id. Example: Ids A, A, B give idsEqual
        // true, but B differs from A, so the result is false; A, B, A already fails on idsEqual.
        return idsEqual && aTrailDatabaseSynchronization.Id == configurationsDatabaseSynchronization.Id;
    }

    /// <summary>
    /// Performs the same checks as the synchronous method; the token is forwarded to every
    /// LoadAsync and AddAsync call in the initialization step.
    /// </summary>
    public async Task<bool> VerifyApplicationDatabasesSynchronizationAsync(CancellationToken cancellationToken)
    {
        var (dataInitialized, (patientAndTestsDatabaseSynchronization, configurationsDatabaseSynchronization, auditTrailDatabaseSynchronization)) = await VerifyInitializationAsync(cancellationToken);

        if (!dataInitialized)
        {
            return false;
        }

        if (patientAndTestsDatabaseSynchronization is null)
        {
            return false;
        }

        if (configurationsDatabaseSynchronization is null)
        {
            return false;
        }

        var idsEqual = patientAndTestsDatabaseSynchronization.Id == configurationsDatabaseSynchronization.Id;

        if (auditTrailDatabaseSynchronization is null)
        {
            return false;
        }

        return idsEqual && auditTrailDatabaseSynchronization.Id == configurationsDatabaseSynchronization.Id;
    }

    /// <summary>
    /// Returns a success flag and the records. On a DataStoreException, or when only some stores
    /// have a record, the flag is false and all three records are null. Otherwise the records come
    /// back as loaded, or as the single record just created.
    /// </summary>
    private (bool, (DatabaseSynchronization?, DatabaseSynchronization?, DatabaseSynchronization?)) VerifyInitialization()
    {
        // All three store services are resolved before any load, so the catch blocks and the add
        // phase below reuse the same instances.
        var patientAndTestsDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        var configurationsDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        var auditTrailDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

        DatabaseSynchronization? patientAndTestsDatabaseSynchronization;
        try
        {
            // Each load is wrapped in Start and Commit on its own store service, and a failure
            // rolls back only that store; stores already read are left as they are.
            patientAndTestsDatabaseStoreService.Start();

            patientAndTestsDatabaseSynchronization = _loadDatabaseSynchronizationDataAccessService.Load(
                DependencyRegistrationServices.DataStorePatientAndTests);

                patientAndTestsDatabaseStoreService.Commit();
        }
        catch (DataStoreException exception)
        {
            patientAndTestsDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading patient and tests database synchronization.");

            // A DataStoreException ends initialization at once, so the later stores are neither
            // loaded nor written.
            return (false, (null, null, null));
        }
        catch (Exception exception)
        {
            patientAndTestsDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading patient and tests database synchronization.");

            // Other exceptions are rethrown after the rollback, so callers of the public methods
            // see them instead of false.
            throw;
        }

        // Reached only when the patient and tests load succeeded.
        DatabaseSynchronization? configurationsDatabaseSynchronization;
        try
        {
            configurationsDatabaseStoreService.Start();

            configurationsDatabaseSynchronization = _loadDatabaseSynchronizationDataAccessService.Load(
                DependencyRegistrationServices.DataStoreConfigurations);

            configurationsDatabaseStoreService.Commit();
        }
        catch (DataStoreException exception)
        {
            configurationsDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading configurations database synchronization.");

            return (false, (null, null, null));
        }
        catch (Exception exception)
        {
            configurationsDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading configurations database synchronization.");

            throw;
        }

        // Reached only when both earlier loads succeeded.
        DatabaseSynchronization? auditTrailDatabaseSynchronization;
        try
        {
            auditTrailDatabaseStoreService.Start();

            auditTrailDatabaseSynchronization = _loadDatabaseSynchronizationDataAccessService.Load(
                DependencyRegistrationServices.DataStoreAuditTrail);

            auditTrailDatabaseStoreService.Commit();
        }
        catch (DataStoreException exception)
        {
            auditTrailDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading audit trail database synchronization.");

            return (false, (null, null, null));
        }
        catch (Exception exception)
        {
            auditTrailDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading audit trail database synchronization.");

            throw;
        }

        // The records are gathered so the decision below can inspect all three together.
        DatabaseSynchronization?[] databaseSynchronizations =
        {
            patientAndTestsDatabaseSynchronization,
            configurationsDatabaseSynchronization,
            auditTrailDatabaseSynchronization
        };

        // There are three cases. All null means first run, so a record is created. Some null means
        // the stores disagree and false is returned. None null falls through, and the loaded
        // records are returned for the caller to compare by Id. Example: (X, null, X) returns
        // false here, while (X, Y, X) returns true and then fails the Id check.
        if (databaseSynchronizations.All(static o => o is null))
        {
            // Since if all is null we dont know for which data store is not setup, we create a database synchronization id with null audit trail
            // id for all stores. This allows us to check that sync initialization has been performed since no values in all stores will not be corresponding.

            var databaseSyncronization = new DatabaseSynchronization
            {
                Id = Guid.NewGuid()
            };

            // One object with one new Guid is written to every distinct store, and that shared
            // object is what later makes the Ids match.
            try
            {
                // Writes use StartTransaction, while loads use Start. Each store commits on its
                // own, so no single transaction spans the stores.
                patientAndTestsDatabaseStoreService.StartTransaction();

                _addDatabaseSynchronizationDataAccessService.Add(databaseSyncronization, DependencyRegistrationServices.DataStorePatientAndTests);

                patientAndTestsDatabaseStoreService.Commit();
            }
            catch (DataStoreException exception)
            {
                patientAndTestsDatabaseStoreService.Rollback();

                _logger.Error(exception, "Data store failure while adding patient and tests database synchronization.");

                // A failure here returns before any other store is written.
                return (false, (null, null, null));
            }
            catch (Exception exception)
            {
                patientAndTestsDatabaseStoreService.Rollback();

                _logger.Error(exception, "Data store failure while adding patient and tests database synchronization.");

                throw;
            }

            // Assigned only after the commit succeeded.
            patientAndTestsDatabaseSynchronization = databaseSyncronization;

            // When AreSameDataStore reports that configurations shares the patient and tests
            // store, the add is skipped so that store is not written twice; the same object is
            // still assigned below.
            if (!_loadDatabaseSynchronizationDataAccessService.AreSameDataStore(DependencyRegistrationServices.DataStorePatientAndTests, DependencyRegistrationServices.DataStoreConfigurations))
            {
                try
                {
                    configurationsDatabaseStoreService.StartTransaction();

                    _addDatabaseSynchronizationDataAccessService.Add(databaseSyncronization, DependencyRegistrationServices.DataStoreConfigurations);

                    configurationsDatabaseStoreService.Commit();
                }
                catch (DataStoreException exception)
                {
                    configurationsDatabaseStoreService.Rollback();

                    _logger.Error(exception, "Data store failure while adding configurations database synchronization.");

                    // When this returns, the patient and tests commit made above is not undone
                    // here. On a later call that store can report a record while configurations
                    // reports none, which falls into the some-null branch.
                    return (false, (null, null, null));
                }
                catch (Exception exception)
                {
                    configurationsDatabaseStoreService.Rollback();

                    _logger.Error(exception, "Data store failure while adding configurations database synchronization.");

                    throw;
                }
            }

            // Assigned whether or not the add ran, so both variables refer to the same record.
            configurationsDatabaseSynchronization = databaseSyncronization;

            // The audit trail add runs only when that store differs from both of the others; if it
            // shares either one, the earlier write to that shared store stands for it.
            if (!_loadDatabaseSynchronizationDataAccessService.AreSameDataStore(DependencyRegistrationServices.DataStorePatientAndTests, DependencyRegistrationServices.DataStoreAuditTrail) &&
                !_loadDatabaseSynchronizationDataAccessService.AreSameDataStore(DependencyRegistrationServices.DataStoreConfigurations, DependencyRegistrationServices.DataStoreAuditTrail))
            {
                try
                {
                    auditTrailDatabaseStoreService.StartTransaction();

                    _addDatabaseSynchronizationDataAccessService.Add(databaseSyncronization, DependencyRegistrationServices.DataStoreAuditTrail);

                    auditTrailDatabaseStoreService.Commit();
                }
                catch (DataStoreException exception)
                {
                    auditTrailDatabaseStoreService.Rollback();

                    _logger.Error(exception, "Data store failure while adding audit trail database synchronization.");

                    return (false, (null, null, null));
                }
                catch (Exception exception)
                {
                    auditTrailDatabaseStoreService.Rollback();

                    _logger.Error(exception, "Data store failure while adding audit trail database synchronization.");

                    throw;
                }
            }

            // After this assignment all three variables hold the same object, so the Id
            // comparisons in the public methods succeed.
            auditTrailDatabaseSynchronization = databaseSyncronization;
        }
        else if (databaseSynchronizations.Any(static o => o is null))
        {
            // Mixed presence is reported as not initialized, and nothing is written to any store.
            return (false, (null, null, null));
        }

        // Reached from the first-run branch or when every record was loaded; in the second case
        // the Ids may still differ, and the caller checks them.
        return (true, (patientAndTestsDatabaseSynchronization, configurationsDatabaseSynchronization, auditTrailDatabaseSynchronization));
    }

    /// <summary>
    /// Follows the same store order, branch rules and failure handling as VerifyInitialization,
    /// with each load and add awaited and given the cancellation token.
    /// </summary>
    private async Task<(bool, (DatabaseSynchronization?, DatabaseSynchronization?, DatabaseSynchronization?))> VerifyInitializationAsync(CancellationToken cancellationToken)
    {
        var patientAndTestsDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        var configurationsDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        var auditTrailDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreAuditTrail);

        DatabaseSynchronization? patientAndTestsDatabaseSynchronization;
        try
        {
            patientAndTestsDatabaseStoreService.Start();

            // If cancellation surfaces as an exception other than DataStoreException, it takes the
            // rollback, log and rethrow path rather than returning false.
            patientAndTestsDatabaseSynchronization = await _loadDatabaseSynchronizationDataAccessService.LoadAsync(DependencyRegistrationServices.DataStorePatientAndTests, cancellationToken);

            patientAndTestsDatabaseStoreService.Commit();
        }
        catch (DataStoreException exception)
        {
            patientAndTestsDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading patient and tests database synchronization async.");

            // As in the synchronous path, a DataStoreException stops initialization before the
            // remaining stores are read.
            return (false, (null, null, null));
        }
        catch (Exception exception)
        {
            patientAndTestsDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading patient and tests database synchronization async.");

            throw;
        }

        DatabaseSynchronization? configurationsDatabaseSynchronization;
        try
        {
            configurationsDatabaseStoreService.Start();

            configurationsDatabaseSynchronization = await _loadDatabaseSynchronizationDataAccessService.LoadAsync(DependencyRegistrationServices.DataStoreConfigurations, cancellationToken);

            configurationsDatabaseStoreService.Commit();
        }
        catch (DataStoreException exception)
        {
            configurationsDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading configurations database synchronization async.");

            return (false, (null, null, null));
        }
        catch (Exception exception)
        {
            configurationsDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading configurations database synchronization async.");

            throw;
        }

        DatabaseSynchronization? auditTrailDatabaseSynchronization;
        try
        {
            auditTrailDatabaseStoreService.Start();

            auditTrailDatabaseSynchronization = await _loadDatabaseSynchronizationDataAccessService.LoadAsync(DependencyRegistrationServices.DataStoreAuditTrail, cancellationToken);

            auditTrailDatabaseStoreService.Commit();
        }
        catch (DataStoreException exception)
        {
            auditTrailDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading audit trail database synchronization async.");

            return (false, (null, null, null));
        }
        catch (Exception exception)
        {
            auditTrailDatabaseStoreService.Rollback();

            _logger.Error(exception, "Data store failure while loading audit trail database synchronization async.");

            throw;
        }

        DatabaseSynchronization?[] databaseSynchronizations =
        {
            patientAndTestsDatabaseSynchronization,
            configurationsDatabaseSynchronization,
            auditTrailDatabaseSynchronization
        };

        // Makes the same three-way decision as the synchronous path: create on all null, fail on
        // some null, otherwise return what was loaded.
        if (databaseSynchronizations.All(static o => o is null))
        {
            // Since if all is null we dont know for which data store is not setup, we create a database synchronization id with null audit trail
            // id for all stores. This allows us to check that sync initialization has been performed since no values in all stores will not be corresponding.

            var databaseSyncronization = new DatabaseSynchronization
            {
                Id = Guid.NewGuid()
            };

            try
            {
                patientAndTestsDatabaseStoreService.StartTransaction();

                // Awaited before Commit, so the commit only follows a completed write.
                await _addDatabaseSynchronizationDataAccessService.AddAsync(databaseSyncronization, DependencyRegistrationServices.DataStorePatientAndTests, cancellationToken);

                patientAndTestsDatabaseStoreService.Commit();
            }
            catch (DataStoreException exception)
            {
                patientAndTestsDatabaseStoreService.Rollback();

                _logger.Error(exception, "Data store failure while adding patient and tests database synchronization async.");

                return (false, (null, null, null));
            }
            catch (Exception exception)
            {
                patientAndTestsDatabaseStoreService.Rollback();

                _logger.Error(exception, "Data store failure while adding patient and tests database synchronization async.");

                throw;
            }

            patientAndTestsDatabaseSynchronization = databaseSyncronization;

            // Skipped when configurations shares the patient and tests store, which already holds
            // the record.
            if (!_loadDatabaseSynchronizationDataAccessService.AreSameDataStore(DependencyRegistrationServices.DataStorePatientAndTests, DependencyRegistrationServices.DataStoreConfigurations))
            {
                try
                {
                    configurationsDatabaseStoreService.StartTransaction();

                    await _addDatabaseSynchronizationDataAccessService.AddAsync(databaseSyncronization, DependencyRegistrationServices.DataStoreConfigurations, cancellationToken);

                    configurationsDatabaseStoreService.Commit();
                }
                catch (DataStoreException exception)
                {
                    configurationsDatabaseStoreService.Rollback();

                    _logger.Error(exception, "Data store failure while adding configurations database synchronization async.");

                    return (false, (null, null, null));
                }
                catch (Exception exception)
                {
                    configurationsDatabaseStoreService.Rollback();

                    _logger.Error(exception, "Data store failure while adding configurations database synchronization async.");

                    throw;
                }
            }

            configurationsDatabaseSynchronization = databaseSyncronization;

            // Skipped when the audit trail store matches either of the other two.
            if (!_loadDatabaseSynchronizationDataAccessService.AreSameDataStore(DependencyRegistrationServices.DataStorePatientAndTests, DependencyRegistrationServices.DataStoreAuditTrail) &&
                !_loadDatabaseSynchronizationDataAccessService.AreSameDataStore(DependencyRegistrationServices.DataStoreConfigurations, DependencyRegistrationServices.DataStoreAuditTrail))
            {
                try
                {
                    auditTrailDatabaseStoreService.StartTransaction();

                    await _addDatabaseSynchronizationDataAccessService.AddAsync(databaseSyncronization, DependencyRegistrationServices.DataStoreAuditTrail, cancellationToken);

                    auditTrailDatabaseStoreService.Commit();
                }
                catch (DataStoreException exception)
                {
                    auditTrailDatabaseStoreService.Rollback();

                    _logger.Error(exception, "Data store failure while adding audit trail database synchronization async.");

                    return (false, (null, null, null));
                }
                catch (Exception exception)
                {
                    auditTrailDatabaseStoreService.Rollback();

                    _logger.Error(exception, "Data store failure while adding audit trail database synchronization async.");

                    throw;
                }
            }

            // All three variables now share one object and one Id.
            auditTrailDatabaseSynchronization = databaseSyncronization;
        }
        else if (databaseSynchronizations.Any(static o => o is null))
        {
            // Mixed presence returns false without writing to any store.
            return (false, (null, null, null));
        }

        // The caller still compares Ids, because records loaded from separate stores may carry
        // different values.
        return (true, (patientAndTestsDatabaseSynchronization, configurationsDatabaseSynchronization, auditTrailDatabaseSynchronization));
    }
}
