/*
 * Answers whether at least one stored profile association exists for any of the given access
 * permission IDs, with a sync and an async form. Each method materialises the ID sequence, rejects
 * an empty one, opens the store with Start and asks the by-ID data access service for matching
 * associations. A flag cleared in the catch block tells the finally block whether to Commit or
 * Rollback. This way the store is closed on both paths, while the caught exception is logged and
 * rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Services.ProfileAccessPermissions
{
  internal class VerifyIsAccessPermissionGrantedService : IVerifyIsAccessPermissionGrantedService
  {
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadAccessPermissionAssociationsByAccessPermissionIdDataAccessService _loadAccessPermissionService;

    public VerifyIsAccessPermissionGrantedService(ILogFactoryService logFactoryService,
      IProvideDataStoreFactoryService dataStoreFactoryService,
      ILoadAccessPermissionAssociationsByAccessPermissionIdDataAccessService loadAccessPermissionService)
    {
      if (logFactoryService is null)
      {
        throw new ArgumentNullException(nameof(logFactoryService));
      }

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

      _loadAccessPermissionService = loadAccessPermissionService ?? throw new ArgumentNullException(nameof(loadAccessPermissionService));

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /* Description
     *  Within our modular application a profile can have several AccessPermissions.
     *  For administrative reasons (roles and rights) it is possible to check if a certain
     *  access permission is granted.
    */
    public bool IsAccessPermissionGranted(IEnumerable<Guid> accessPermissions)
    {
      // ToList enumerates the input once, so the emptiness check and the query see the same IDs. A
      // null sequence makes ToList throw ArgumentNullException.
      var accessPermissionArray = accessPermissions.ToList();

      if (!accessPermissionArray.Any())
      {
        // An empty set is rejected before any store service is fetched.
        throw new ArgumentOutOfRangeException(nameof(accessPermissions));
      }

      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
      // Stays true unless the catch block runs; the finally block reads it to pick Commit or
      // Rollback.
      bool isCheckSuccessfully = true;

      try
      {
        databaseStoreService.Start();

        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssiciationList = _loadAccessPermissionService.LoadAnyByAccessPermissionIds(accessPermissionArray);

        // True when the loader returns at least one association, and false for an empty or null
        // result. For example, IDs {A, B} with one stored association for B give true, and no
        // stored association for either gives false.
        return profileAccessPermissionAssiciationList?.Any() ?? false;
      }
      catch (Exception ex)
      {
        isCheckSuccessfully = false;
        _logger.Error(ex, "Failure whhile checking access permissions to be seeded into profiles (sync).");

        throw;
      }
      finally
      {
        if (isCheckSuccessfully)
        {
          // Commit runs after the return value is computed; if Commit throws, that exception
          // leaves the method instead of the result.
          databaseStoreService.Commit();
        }
        else
        {
          databaseStoreService.Rollback();
        }
      }
    }

    public async Task<bool> IsAccessPermissionGrantedAsync(IEnumerable<Guid> accessPermissions, CancellationToken cancellationToken)
    {
      var accessPermissionArray = accessPermissions.ToList();

      if (!accessPermissionArray.Any())
      {
        throw new ArgumentOutOfRangeException(nameof(accessPermissions));
      }

      var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
      bool isCheckSuccessfully = true;

      try
      {
        databaseStoreService.Start();

        // The token reaches only the loader, and Start, Commit and Rollback stay synchronous. A
        // cancellation exception clears the flag like any other failure.
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssiciationList = await _loadAccessPermissionService.LoadAnyByAccessPermissionIdsAsync(accessPermissionArray, cancellationToken);

        return profileAccessPermissionAssiciationList?.Any() ?? false;
      }
      catch (Exception ex)
      {
        isCheckSuccessfully = false;
        _logger.Error(ex, "Failure whhile checking access permissions to be seeded into profiles (sync).");

        throw;
      }
      finally
      {
        if (isCheckSuccessfully)
        {
          databaseStoreService.Commit();
        }
        else
        {
          databaseStoreService.Rollback();
        }
      }
    }
  }
}
