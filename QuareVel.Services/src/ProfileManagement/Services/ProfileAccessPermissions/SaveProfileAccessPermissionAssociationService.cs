/*
 * Adds or updates a single profile access permission association inside an explicit store
 * transaction, with sync and async forms of each. Each method rejects a null association, fetches
 * a store service from the factory, calls StartTransaction, hands the write to the add or change
 * data access service and commits. Expected store failures are rolled back and turned into a
 * (false, message ID) result. Any other exception is rolled back, logged and rethrown. On success
 * the tuple is (true, null), so the message ID carries meaning only when isSuccessful is false.
 */
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Services.ProfileAccessPermissions
{
  internal class SaveProfileAccessPermissionAssociationService : ISaveProfileAccessPermissionAssociationService
  {
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Used only by the two add methods.
    /// </summary>
    private readonly IAddProfileAccessPermissionAssociationDataAccessService _addProfileAccessPermissionAssociationDataAccessService;
    /// <summary>
    /// Used only by the two update methods.
    /// </summary>
    private readonly IChangeProfileAccessPermissionAssociationDataAccessService _changeProfileAccessPermissionAssociationDataAccessService;

    public SaveProfileAccessPermissionAssociationService(ILogFactoryService logFactoryService,
      IProvideDataStoreFactoryService dataStoreFactoryService,
      IAddProfileAccessPermissionAssociationDataAccessService addProfileAccessPermissionAssociationDataAccessService,
      IChangeProfileAccessPermissionAssociationDataAccessService changeProfileAccessPermissionAssociationDataAccessService)
    {
      // The log factory is checked on its own because it is only used to build the logger and is
      // not stored.
      if (logFactoryService is null)
      {
        throw new ArgumentNullException(nameof(logFactoryService));
      }

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

      _addProfileAccessPermissionAssociationDataAccessService = addProfileAccessPermissionAssociationDataAccessService ?? throw new ArgumentNullException(nameof(addProfileAccessPermissionAssociationDataAccessService));

      _changeProfileAccessPermissionAssociationDataAccessService = changeProfileAccessPermissionAssociationDataAccessService ?? throw new ArgumentNullException(nameof(changeProfileAccessPermissionAssociationDataAccessService));

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Returns a tuple instead of throwing for store failures. A DataStoreException reaches the
    /// caller as (false, GeneralDatabaseFailure) rather than as an exception.
    /// </summary>
    public (bool isSuccessful, Guid? messageId) AddProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation profileAccessPermissionAssociation)
    {
      // The null check runs before a store service is fetched, so a null argument never starts a
      // transaction.
      if (profileAccessPermissionAssociation is null)
      {
        throw new ArgumentNullException(nameof(profileAccessPermissionAssociation));
      }

      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        // The write runs between StartTransaction and Commit, so a failure inside it can be undone
        // by the Rollback calls below.
        databaseStoreService.StartTransaction();

        _addProfileAccessPermissionAssociationDataAccessService.AddProfileAccessPermissionAssociation(profileAccessPermissionAssociation);

        databaseStoreService.Commit();

        return (true, null);
      }
      catch (DataStoreException)
      {
        // A DataStoreException is rolled back and reported through the result without a log entry;
        // only exceptions reaching the general catch are logged.
        databaseStoreService.Rollback();

        return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
      }
      catch (Exception ex)
      {
        // The add methods have no DataStoreConcurrencyException handler, so such an exception
        // would land here, be logged and be rethrown.
        databaseStoreService.Rollback();

        _logger.Error(ex, $"Failure while adding {nameof(ProfileAccessPermissionAssociation)}.");

        throw;
      }
    }

    public async Task<(bool isSuccessful, Guid? messageId)> AddProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation profileAccessPermissionAssociation, CancellationToken cancellationToken)
    {
      if (profileAccessPermissionAssociation is null)
      {
        throw new ArgumentNullException(nameof(profileAccessPermissionAssociation));
      }

      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        databaseStoreService.StartTransaction();

        // The token is passed only to the data access call. A cancellation exception falls through
        // to the general catch, where it is rolled back, logged as an error and rethrown.
        await _addProfileAccessPermissionAssociationDataAccessService.AddProfileAccessPermissionAssociationAsync(profileAccessPermissionAssociation, cancellationToken);

        databaseStoreService.Commit();

        return (true, null);
      }
      catch (DataStoreException)
      {
        databaseStoreService.Rollback();

        return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
      }
      catch (Exception ex)
      {
        databaseStoreService.Rollback();

        _logger.Error(ex, $"Failure while adding {nameof(ProfileAccessPermissionAssociation)} async.");

        throw;
      }
    }

    /// <summary>
    /// Follows the same pattern as the add, with one more expected failure: a
    /// DataStoreConcurrencyException yields (false, ConcurrencyFailure). This lets callers tell a
    /// conflicting update apart from a general store fault.
    /// </summary>
    public (bool isSuccessful, Guid? messageId) UpdateProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation profileAccessPermissionAssociation)
    {
      if (profileAccessPermissionAssociation is null)
      {
        throw new ArgumentNullException(nameof(profileAccessPermissionAssociation));
      }

      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        // The change runs inside the transaction, so every catch block below can undo it with
        // Rollback before returning or rethrowing.
        databaseStoreService.StartTransaction();

        _changeProfileAccessPermissionAssociationDataAccessService.ChangeProfileAccessPermissionAssociation(profileAccessPermissionAssociation);

        databaseStoreService.Commit();

        return (true, null);
      }
      catch (DataStoreException)
      {
        databaseStoreService.Rollback();

        return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
      }
      catch (DataStoreConcurrencyException)
      {
        // Each expected exception type maps to its own message ID. For example, a change that
        // fails with this exception is rolled back and returns (false, ConcurrencyFailure).
        databaseStoreService.Rollback();

        return (false, ProfileManagementMessageIds.ConcurrencyFailure);
      }
      catch (Exception ex)
      {
        // Exceptions other than the two store types are rolled back first, then logged and
        // rethrown unchanged.
        databaseStoreService.Rollback();
        _logger.Error(ex, $"Failure while updating {nameof(ProfileAccessPermissionAssociation)}.");

        throw;
      }
    }

    public async Task<(bool isSuccessful, Guid? messageId)> UpdateProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation profileAccessPermissionAssociation, CancellationToken cancellationToken)
    {
      if (profileAccessPermissionAssociation is null)
      {
        throw new ArgumentNullException(nameof(profileAccessPermissionAssociation));
      }

      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        databaseStoreService.StartTransaction();

        // Async counterpart of the update; the same three catch blocks apply, and only the data
        // access call observes the token.
        await _changeProfileAccessPermissionAssociationDataAccessService.ChangeProfileAccessPermissionAssociationAsync(
          profileAccessPermissionAssociation, cancellationToken);

        databaseStoreService.Commit();

        return (true, null);
      }
      catch (DataStoreException)
      {
        databaseStoreService.Rollback();

        return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
      }
      catch (DataStoreConcurrencyException)
      {
        databaseStoreService.Rollback();

        return (false, ProfileManagementMessageIds.ConcurrencyFailure);
      }
      catch (Exception ex)
      {
        databaseStoreService.Rollback();

        _logger.Error(ex, $"Failure while updating {nameof(ProfileAccessPermissionAssociation)} async.");

        throw;
      }
    }
  }
}
