/*
 * Loads profile access permission associations from the data store in three ways: for one profile
 * ID, by a filter object, or for a set of access permission IDs, each with a sync and an async
 * form. Every method follows the same sequence. It gets a store service from the factory using the
 * DataStoreConfigurations registration, calls Start, hands the query to a data access service,
 * calls Commit and returns the result. On any exception inside the try block, the method calls
 * Rollback, logs an error and rethrows the original exception. No state is kept between calls
 * beyond the injected services.
 */
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.Dto.ProfileManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;

using QuareVel.DataStore.Contracts.Services;

namespace QuareVel.ProfileManagement.Services.ProfileAccessPermissions
{
  internal class LoadProfileAccessPermissionAssociationsService : ILoadProfileAccessPermissionAssociationListService
  {
    /// <summary>
    /// Created from the log factory in the constructor; the factory itself is not kept.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Supplies a store service on each call; every method fetches its own instance instead of
    /// caching one in a field.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Serves the profile ID and filter queries, which are four of the six methods.
    /// </summary>
    private readonly ILoadAccessPermissionAssociationsDataAccessService _loadProfileAccessPermissionAssociationListDataAccessService;
    /// <summary>
    /// Used only by the two LoadByAccessPermissionId methods.
    /// </summary>
    private readonly ILoadAccessPermissionAssociationsByAccessPermissionIdDataAccessService _loadAccessPermissionByApIdService;

    public LoadProfileAccessPermissionAssociationsService(ILogFactoryService logFactoryService,
      IProvideDataStoreFactoryService dataStoreFactoryService,
      ILoadAccessPermissionAssociationsDataAccessService loadProfileAccessPermissionAssociationListDataAccessService,
      ILoadAccessPermissionAssociationsByAccessPermissionIdDataAccessService loadAccessPermissionByApIdService)
    {
      // The log factory gets its own check because it is only used to build the logger and is not
      // stored; checking it first means a null factory is reported before any other null argument.
      if (logFactoryService is null)
      {
        throw new ArgumentNullException(nameof(logFactoryService));
      }

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

      _loadProfileAccessPermissionAssociationListDataAccessService = loadProfileAccessPermissionAssociationListDataAccessService ?? throw new ArgumentNullException(nameof(loadProfileAccessPermissionAssociationListDataAccessService));

      _loadAccessPermissionByApIdService = loadAccessPermissionByApIdService ?? throw new ArgumentNullException(nameof(loadAccessPermissionByApIdService));

      // The logger is created last, after every other argument has been validated.
      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public IEnumerable<ProfileAccessPermissionAssociation> Load(Guid profileId)
    {
      // The store service is fetched before the try block, so an exception from the factory
      // propagates without a Rollback or a log entry.
      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        // The load methods open the store with Start, while the save service uses
        // StartTransaction.
        databaseStoreService.Start();

        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssiciationList = _loadProfileAccessPermissionAssociationListDataAccessService.Load(profileId);

        databaseStoreService.Commit();

        return profileAccessPermissionAssiciationList;
      }
      catch (Exception ex)
      {
        // Rollback runs before logging, so the store is rolled back even if the logger call then
        // throws.
        databaseStoreService.Rollback();

        _logger.Error(ex, $"Failure while loading complete {nameof(ProfileAccessPermissionAssociation)} list.");

        // A bare throw keeps the original exception type and stack trace for the caller.
        throw;
      }
    }

    public async Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadAsync(Guid profileId, CancellationToken cancellationToken)
    {
      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        databaseStoreService.Start();

        // Only the data access call receives the token; Start and Commit are synchronous. A
        // cancellation exception is caught below, rolled back and logged like any other failure.
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssiciationList = await _loadProfileAccessPermissionAssociationListDataAccessService.LoadAsync(profileId, cancellationToken);

        databaseStoreService.Commit();

        return profileAccessPermissionAssiciationList;
      }
      catch (Exception ex)
      {
        databaseStoreService.Rollback();

        _logger.Error(ex, $"Failure while loading complete {nameof(ProfileAccessPermissionAssociation)} list async.");

        throw;
      }
    }

    public IEnumerable<ProfileAccessPermissionAssociation> LoadByFilter(DtoAccessPermissionLoadFilter dtoUserProfileAccessPermissionFilter)
    {
      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        databaseStoreService.Start();

        // The filter is passed through unchanged; this method does not check it for null.
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssiciationList = _loadProfileAccessPermissionAssociationListDataAccessService.LoadByFilter(dtoUserProfileAccessPermissionFilter);

        databaseStoreService.Commit();

        return profileAccessPermissionAssiciationList;
      }
      catch (Exception ex)
      {
        databaseStoreService.Rollback();

        _logger.Error(ex, $"Failure while loading complete {nameof(ProfileAccessPermissionAssociation)} list.");

        throw;
      }
    }

    public async Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadByFilterAsync(DtoAccessPermissionLoadFilter dtoUserProfileAccessPermissionFilter, CancellationToken cancellationToken)
    {
      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        databaseStoreService.Start();

        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssiciationList = await _loadProfileAccessPermissionAssociationListDataAccessService.LoadByFilterAsync(dtoUserProfileAccessPermissionFilter, cancellationToken);

        databaseStoreService.Commit();

        return profileAccessPermissionAssiciationList;
      }
      catch (Exception ex)
      {
        databaseStoreService.Rollback();

        _logger.Error(ex, $"Failure while loading complete {nameof(ProfileAccessPermissionAssociation)} list.");

        throw;
      }
    }

    public IEnumerable<ProfileAccessPermissionAssociation> LoadByAccessPermissionId(IEnumerable<Guid> accessPermissionIds)
    {
      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        databaseStoreService.Start();

        // The ID sequence is passed through as given. It is not materialised or checked for
        // emptiness here, unlike in the verify service.
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssiciationList =
          _loadAccessPermissionByApIdService.LoadAnyByAccessPermissionIds(accessPermissionIds);

        databaseStoreService.Commit();

        return profileAccessPermissionAssiciationList;
      }
      catch (Exception ex)
      {
        databaseStoreService.Rollback();

        _logger.Error(ex, $"Failure while loading {nameof(ProfileAccessPermissionAssociation)} list by access permission ID.");

        throw;
      }
    }

    public async Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadByAccessPermissionIdAsync(IEnumerable<Guid> accessPermissionIds, CancellationToken cancellationToken)
    {
      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

      try
      {
        databaseStoreService.Start();

        // Same flow as the sync version; a cancellation here also ends in Rollback and an error
        // log entry before the rethrow.
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssiciationList =
          await _loadAccessPermissionByApIdService.LoadAnyByAccessPermissionIdsAsync(accessPermissionIds, cancellationToken);

        databaseStoreService.Commit();

        return profileAccessPermissionAssiciationList;
      }
      catch (Exception ex)
      {
        databaseStoreService.Rollback();

        _logger.Error(ex, $"Failure while loading {nameof(ProfileAccessPermissionAssociation)} list by access permission ID (async).");

        throw;
      }
    }
  }
}
