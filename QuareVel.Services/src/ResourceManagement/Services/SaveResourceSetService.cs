/*
 * Adds or changes a resource translation inside a data-store transaction, but only after checking
 * that its set name, culture and resource name are filled in and that the data store reports no
 * duplicate. Each public method gets a data store service from the factory, starts a transaction,
 * runs the shared prerequisite check, and then calls the add or change data access service and
 * commits. A failed check rolls back and returns false with an error id. A DataStoreException
 * becomes a rollback plus a general-failure id, while any other exception is rolled back, logged
 * and rethrown. The async methods follow the same steps as their sync counterparts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Model;

namespace QuareVel.ResourceManagement.Services;

/// <summary>
///     Implementation of <see cref="ISaveResourceSetService" />.
/// </summary>
internal class SaveResourceSetService : ISaveResourceSetService
{
    /// <summary>
    /// Created from the log factory in the constructor and used only for exceptions that are not
    /// DataStoreException.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Each public call asks this factory for a new data store service keyed by
    /// DataStoreConfigurations; no data store service is kept between calls.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IAddResourceSetDataAccessService _addResourceSetDataAccessService;
    private readonly IChangeResourceSetDataAccessService _changeResourceSetDataAccessService;
    /// <summary>
    /// Consulted by both verification helpers before every add or change, inside the same
    /// transaction as the write.
    /// </summary>
    private readonly IVerifyDuplicateResourceSetDataAccessService _verifyDuplicateResourceSetDataAccessService;

    /// <summary>
    ///     Constructs a <see cref="SaveResourceSetService" />.
    /// </summary>
    /// <param name="logFactoryService">The log factory service, must not be null.</param>
    /// <param name="dataStoreFactoryService">The data store factory service, must not be null.</param>
    /// <param name="addResourceSetDataAccessService">The data access service to add a resource set, must not be null.</param>
    /// <param name="changeResourceSetDataAccessService">The data access service to change a resource set, must not be null.</param>
    /// <param name="verifyDuplicateResourceSetDataAccessService">The data access service to verify duplicated resource sets, must not be null.</param>
    /// <exception cref="ArgumentNullException">
    ///     If <paramref name="logFactoryService"/>, <paramref name="dataStoreFactoryService"/>,
    ///     <paramref name="addResourceSetDataAccessService"/>, <paramref name="changeResourceSetDataAccessService"/> or
    ///     <paramref name="verifyDuplicateResourceSetDataAccessService"/> is null.
    /// </exception>
    public SaveResourceSetService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
        IAddResourceSetDataAccessService addResourceSetDataAccessService, IChangeResourceSetDataAccessService changeResourceSetDataAccessService,
        IVerifyDuplicateResourceSetDataAccessService verifyDuplicateResourceSetDataAccessService)
    {
        // Checked by hand because the factory itself is not stored; only the logger it creates is.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _addResourceSetDataAccessService = addResourceSetDataAccessService ?? throw new ArgumentNullException(nameof(addResourceSetDataAccessService));
        _changeResourceSetDataAccessService = changeResourceSetDataAccessService ?? throw new ArgumentNullException(nameof(changeResourceSetDataAccessService));
        _verifyDuplicateResourceSetDataAccessService = verifyDuplicateResourceSetDataAccessService ??
            throw new ArgumentNullException(nameof(verifyDuplicateResourceSetDataAccessService));
        // The logger is created last, so a null in any other argument throws before the log
        // factory is used.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public (bool success, Guid? resourceError) AddResourceSet(ResourceTranslation resourceTranslation)
    {
        // Validated before the data store is fetched, so a null argument opens no transaction.
        if (resourceTranslation == null)
        {
            throw new ArgumentNullException(nameof(resourceTranslation));
        }

        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // The transaction starts before verification so that the duplicate check and the
            // insert run in one transaction.
            dataStoreService.StartTransaction();

            var (success, resourceError) = VerifyStoreResourceSetPrerequisitesInDataStore(resourceTranslation);

            // The open transaction must be rolled back before the early return, and the check's
            // tuple is passed through unchanged; for example, a blank Culture gives (false, null).
            if (!success)
            {
                dataStoreService.Rollback();
                // A null error id here means required fields were missing, not that the data store
                // failed.
                return (success, resourceError);
            }

            _addResourceSetDataAccessService.AddResource(resourceTranslation);

            dataStoreService.Commit();

            // Success always carries a null error id.
            return (true, null);
        }
        catch (DataStoreException)
        {
            // Store failures from the check, the insert or the commit end up here; they are rolled
            // back but neither logged nor rethrown, and the caller only sees the general failure
            // id.
            dataStoreService.Rollback();

            return (false, ResourceSetManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            // Every other exception is rolled back and logged, and then rethrown with `throw;` so
            // its original stack trace is kept.
            dataStoreService.Rollback();

            _logger.Error(ex, "Failure while adding resource set.");

            throw;
        }
    }

    /// <inheritdoc />
    public async Task<(bool success, Guid? resourceError)> AddResourceSetAsync(ResourceTranslation resourceTranslation, CancellationToken cancellationToken)
    {
        if (resourceTranslation == null)
        {
            throw new ArgumentNullException(nameof(resourceTranslation));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            // The cancellation token is passed to both the duplicate check and the add; Start,
            // Commit and Rollback do not receive it.
            var (success, resourceError) = await VerifyStoreResourceSetPrerequisitesInDataStoreAsync(resourceTranslation, cancellationToken);

            if (!success)
            {
                databaseStoreService.Rollback();
                return (success, resourceError);
            }

            // Awaited before Commit so the commit happens only after the insert has finished.
            await _addResourceSetDataAccessService.AddResourceAsync(resourceTranslation, cancellationToken);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            // Same mapping as the sync add: the store failure is reported through the return value
            // instead of an exception.
            return (false, ResourceSetManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();

            _logger.Error(ex, "Failure while adding resource set async.");

            throw;
        }
    }

    /// <inheritdoc />
    public (bool success, Guid? resourceError) UpdateResourceSet(ResourceTranslation resourceTranslation)
    {
        if (resourceTranslation == null)
        {
            throw new ArgumentNullException(nameof(resourceTranslation));
        }

        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            dataStoreService.StartTransaction();

            var (success, resourceError) = VerifyStoreResourceSetPrerequisitesInDataStore(resourceTranslation);

            if (!success)
            {
                dataStoreService.Rollback();
                return (success, resourceError);
            }

            // Updates use the same prerequisite check as adds, so a changed translation is also
            // rejected when the duplicate service reports a match for its values.
            _changeResourceSetDataAccessService.ChangeResource(resourceTranslation);

            dataStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            dataStoreService.Rollback();

            // Same failure mapping as the add methods, so callers handle add and update results
            // alike.
            return (false, ResourceSetManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            dataStoreService.Rollback();

            _logger.Error(ex, "Failure while updating resource set.");

            throw;
        }
    }

    /// <inheritdoc />
    public async Task<(bool success, Guid? resourceError)> UpdateResourceSetAsync(ResourceTranslation resourceTranslation, CancellationToken cancellationToken)
    {
        if (resourceTranslation == null)
        {
            throw new ArgumentNullException(nameof(resourceTranslation));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            var (success, resourceError) = await VerifyStoreResourceSetPrerequisitesInDataStoreAsync(resourceTranslation, cancellationToken);

            if (!success)
            {
                databaseStoreService.Rollback();
                return (success, resourceError);
            }

            // Commit waits for the awaited change to complete.
            await _changeResourceSetDataAccessService.ChangeResourceAsync(resourceTranslation, cancellationToken);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, ResourceSetManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();

            _logger.Error(ex, "Failure while updating resource set async.");

            throw;
        }
    }

    /// <summary>
    /// Returns (false, null) when a required name is missing, without calling the data store;
    /// otherwise it asks the duplicate service and returns (false, duplicated id) on a match, or
    /// (true, null).
    /// </summary>
    private (bool success, Guid? resourceError) VerifyStoreResourceSetPrerequisitesInDataStore(ResourceTranslation resourceTranslation)
    {
        if (resourceTranslation == null)
        {
            throw new ArgumentNullException(nameof(resourceTranslation));
        }

        // IsNullOrWhiteSpace treats whitespace-only values as missing too, so ResourceSetName "  "
        // fails the check just like null.
        if (string.IsNullOrWhiteSpace(resourceTranslation.ResourceSetName) || string.IsNullOrWhiteSpace(resourceTranslation.Culture) ||
            string.IsNullOrWhiteSpace(resourceTranslation.ResourceName))
        {
            return (false, null);
        }

        // The set name, culture, resource name and ResourceId are passed exactly as given; they
        // are not trimmed here.
        var isResourceSetDuplicated = _verifyDuplicateResourceSetDataAccessService.IsResourceSetDuplicate(resourceTranslation.ResourceSetName,
            resourceTranslation.Culture, resourceTranslation.ResourceName, resourceTranslation.ResourceId);

        if (isResourceSetDuplicated)
        {
            // This is the only path that returns false together with a non-null error id from
            // verification.
            return (false, ResourceSetManagementMessageIds.ResourceSetSaveFailedResourceSetDuplicated);
        }

        return (true, null);
    }

    /// <summary>
    /// Async twin of the check above, with the same order and results; the token is forwarded only
    /// to the duplicate query.
    /// </summary>
    private async Task<(bool success, Guid? resourceError)> VerifyStoreResourceSetPrerequisitesInDataStoreAsync(ResourceTranslation resourceTranslation, CancellationToken cancellationToken)
    {
        if (resourceTranslation == null)
        {
            throw new ArgumentNullException(nameof(resourceTranslation));
        }

        // The field check runs before any awaited call, so invalid input returns without waiting
        // on the data store.
        if (string.IsNullOrWhiteSpace(resourceTranslation.ResourceSetName) || string.IsNullOrWhiteSpace(resourceTranslation.Culture) ||
            string.IsNullOrWhiteSpace(resourceTranslation.ResourceName))
        {
            return (false, null);
        }

        // The query runs inside the caller's open transaction, so the caller's Commit or Rollback
        // ends it.
        var isResourceSetDuplicated = await _verifyDuplicateResourceSetDataAccessService.IsResourceSetDuplicateAsync
        (
            resourceTranslation.ResourceSetName, resourceTranslation.Culture, resourceTranslation.ResourceName, resourceTranslation.ResourceId, cancellationToken
        );

        if (isResourceSetDuplicated)
        {
            return (false, ResourceSetManagementMessageIds.ResourceSetSaveFailedResourceSetDuplicated);
        }

        return (true, null);
    }
}
