/*
 * Adds and updates race types inside a transaction on the configuration data store, with a
 * synchronous and an asynchronous form of each. Every public method checks its argument, starts a
 * transaction, and runs a prerequisite check that rejects a race type whose code is already taken.
 * Only after that check does it call the add or change data access service and commit. Results are
 * a tuple of a success flag and a message ID that is null on success. A rejected prerequisite or a
 * data store failure rolls back and returns false with a message ID; any other exception is rolled
 * back, logged and rethrown, and updates map a concurrency exception to its own message ID.
 */
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.RaceType;

internal class SaveRaceTypeService : ISaveRaceTypeService
{
    #region Private Fields

    private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IAddRaceTypeDataAccessService _addRaceTypeDataAccessService;
    private readonly IChangeRaceTypeDataAccessService _changeRaceTypeDataAccessService;
    private readonly IVerifyDuplicateRaceTypeCodeDataAccessService _verifyDuplicateRaceTypeCodeDataAccessService;

    #endregion

    #region Constructor

    public SaveRaceTypeService(
        QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IAddRaceTypeDataAccessService addRaceTypeDataAccessService,
        IChangeRaceTypeDataAccessService changeRaceTypeDataAccessService,
        IVerifyDuplicateRaceTypeCodeDataAccessService verifyDuplicateRaceTypeCodeDataAccessService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _addRaceTypeDataAccessService = addRaceTypeDataAccessService ?? throw new ArgumentNullException(nameof(addRaceTypeDataAccessService));
        _changeRaceTypeDataAccessService = changeRaceTypeDataAccessService ?? throw new ArgumentNullException(nameof(changeRaceTypeDataAccessService));
        _verifyDuplicateRaceTypeCodeDataAccessService = verifyDuplicateRaceTypeCodeDataAccessService ?? throw new ArgumentNullException(nameof(verifyDuplicateRaceTypeCodeDataAccessService));

        _logger = logFactoryService.Create(QuareVel.Constants.LoggerName);
    }

    #endregion

    #region ISaveRaceTypeService Members

    /// <summary>
    /// Returns (true, null) once the race type is added and committed, (false, the duplicate-code
    /// message ID) for a taken code, and (false, the general database failure ID) for a
    /// DataStoreException.
    /// </summary>
    public (bool, Guid?) AddRaceType(QuareVel.PatientManagement.Model.RaceType raceType)
    {
        if (raceType is null)
        {
            throw new ArgumentNullException(nameof(raceType));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // The duplicate check runs after the transaction starts, so the check and the insert
            // happen in the same transaction.
            databaseStoreService.StartTransaction();

            var storeResult = VerifyStoreRaceTypePrerequisitesInDataStore(raceType);
            if (!storeResult.Success)
            {
                // A failed prerequisite is a normal outcome, not an exception, so it rolls back
                // explicitly and passes the check's tuple through unchanged.
                databaseStoreService.Rollback();
                return storeResult;
            }

            _addRaceTypeDataAccessService.AddRaceType(raceType);

            // Commit only follows a successful check and write; every earlier exit rolls back
            // first.
            databaseStoreService.Commit();

            return (true, default);
        }
        catch (DataStoreException)
        {
            // Unlike the general catch below, this path does not log the exception.
            databaseStoreService.Rollback();

            return (false, PatientManagementRaceTypeMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            // Only exceptions other than DataStoreException are logged; the bare rethrow keeps the
            // original stack trace.
            _logger.Error(ex, $"Failure while adding race type.");
            throw;
        }
    }

    public async Task<(bool, Guid?)> AddRaceTypeAsync(QuareVel.PatientManagement.Model.RaceType raceType, CancellationToken cancellationToken)
    {
        if (raceType is null)
        {
            throw new ArgumentNullException(nameof(raceType));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            // Same order as the synchronous add; the awaited check and insert both receive the
            // caller's cancellation token.
            var storeResult = await VerifyStoreRaceTypePrerequisitesInDataStoreAsync(raceType, cancellationToken);
            if (!storeResult.Success)
            {
                databaseStoreService.Rollback();
                return storeResult;
            }

            await _addRaceTypeDataAccessService.AddRaceTypeAsync(raceType, cancellationToken);

            databaseStoreService.Commit();

            return (true, default);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, PatientManagementRaceTypeMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while adding race type async.");
            throw;
        }
    }

    /// <summary>
    /// Follows the add flow step for step but writes through the change data access service, whose
    /// concurrency exception is reported separately.
    /// </summary>
    public (bool, Guid?) UpdateRaceType(QuareVel.PatientManagement.Model.RaceType raceType)
    {
        if (raceType is null)
        {
            throw new ArgumentNullException(nameof(raceType));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            var storeResult = VerifyStoreRaceTypePrerequisitesInDataStore(raceType);
            if (!storeResult.Success)
            {
                databaseStoreService.Rollback();
                return storeResult;
            }

            _changeRaceTypeDataAccessService.ChangeRaceType(raceType);

            databaseStoreService.Commit();

            return (true, default);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, PatientManagementRaceTypeMessageIds.GeneralDatabaseFailure);
        }
        catch (DataStoreConcurrencyException)
        {
            databaseStoreService.Rollback();

            return (false, PatientManagementRaceTypeMessageIds.ConcurrencyFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while updating race type.");
            throw;
        }
    }

    /// <summary>
    /// Asynchronous twin of UpdateRaceType with the same catch order and result tuples.
    /// </summary>
    public async Task<(bool, Guid?)> UpdateRaceTypeAsync(QuareVel.PatientManagement.Model.RaceType raceType, CancellationToken cancellationToken)
    {
        if (raceType is null)
        {
            throw new ArgumentNullException(nameof(raceType));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            var storeResult = await VerifyStoreRaceTypePrerequisitesInDataStoreAsync(raceType, cancellationToken);
            if (!storeResult.Success)
            {
                databaseStoreService.Rollback();
                return storeResult;
            }

            await _changeRaceTypeDataAccessService.ChangeRaceTypeAsync(raceType, cancellationToken);

            databaseStoreService.Commit();

            return (true, default);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, PatientManagementRaceTypeMessageIds.GeneralDatabaseFailure);
        }
        catch (DataStoreConcurrencyException)
        {
            databaseStoreService.Rollback();

            return (false, PatientManagementRaceTypeMessageIds.ConcurrencyFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while updating race type async.");
            throw;
        }
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Shared by add and update: a code that is null, empty or whitespace skips the lookup and
    /// passes, e.g. Code "  " yields (true, null); otherwise the code and the race type's Id go to
    /// the duplicate check, and a hit yields (false, the duplicate-code message ID).
    /// </summary>
    private (bool Success, Guid? MessageId) VerifyStoreRaceTypePrerequisitesInDataStore(QuareVel.PatientManagement.Model.RaceType raceType)
    {
        // Repeats the null check the public callers already make, so the helper rejects null even
        // when called from elsewhere.
        if (raceType is null)
        {
            throw new ArgumentNullException(nameof(raceType));
        }

        if (!string.IsNullOrWhiteSpace(raceType.Code))
        {
            var isRaceTypeCodeDuplicated = _verifyDuplicateRaceTypeCodeDataAccessService.IsRaceTypeCodeDuplicate(raceType.Code, raceType.Id);
            if (isRaceTypeCodeDuplicated)
            {
                return (false, PatientManagementRaceTypeMessageIds.RaceTypeSaveFailedRaceTypeCodeDuplicated);
            }
        }

        return (true, default);
    }

    /// <summary>
    /// Asynchronous form of the check above with the same rules, forwarding the cancellation token
    /// to the duplicate lookup.
    /// </summary>
    private async Task<(bool Success, Guid? MessageId)> VerifyStoreRaceTypePrerequisitesInDataStoreAsync(QuareVel.PatientManagement.Model.RaceType raceType, CancellationToken cancellationToken)
    {
        if (raceType is null)
        {
            throw new ArgumentNullException(nameof(raceType));
        }

        if (!string.IsNullOrWhiteSpace(raceType.Code))
        {
            var isRaceTypeCodeDuplicated = await _verifyDuplicateRaceTypeCodeDataAccessService.IsRaceTypeCodeDuplicateAsync(raceType.Code, raceType.Id, cancellationToken);
            if (isRaceTypeCodeDuplicated)
            {
                return (false, PatientManagementRaceTypeMessageIds.RaceTypeSaveFailedRaceTypeCodeDuplicated);
            }
        }

        return (true, default);
    }

    #endregion
}
