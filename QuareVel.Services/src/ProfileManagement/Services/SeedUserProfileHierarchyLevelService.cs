/*
 * Brings the stored user profile hierarchy levels in line with the levels supplied by a seed
 * provider, all inside one data store transaction. The provider is resolved by the given Id, and
 * its seeds are built for the culture of the configured system language. Any stored level that is
 * active but missing from the seeds is deactivated after each profile on it has been detached and
 * saved. Each seed is then added if its Id is new, or copied onto the stored level and
 * reactivated. The finally block commits unless an exception was caught, in which case it rolls
 * back and the exception is rethrown.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.ApplicationManagement.Contracts.Services;

using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ProfileManagement.Services
{
  internal class SeedUserProfileHierarchyLevelService : ISeedDataService
  {
    private readonly Logger.Contracts.Services.ILogger _logger;

    private readonly ITypeResolverService _typeResolverService;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;

    private readonly ILoadUserProfileHierarchyLevelListService _loadUserUserProfileHierarchyLevelService;

    private readonly ISaveUserProfileHierarchyLevelService _saveUserUserProfileHierarchyLevelService;

    private readonly ILoadProfileListService _loadProfileListService;
    private readonly ISaveProfileService _saveProfileService;
    private readonly ILoadProfileAccessPermissionAssociationListService _loadProfileAccessPermissionAssociationListService;

    private readonly IEnumerableExtensionsService _enumerableService;

    /// <summary>
    /// Every dependency is null-checked; the log factory is used only to create the logger and is
    /// not kept.
    /// </summary>
    public SeedUserProfileHierarchyLevelService(
      Logger.Contracts.Services.ILogFactoryService logFactoryService,
      ITypeResolverService typeResolverService,
      IProvideDataStoreFactoryService dataStoreFactoryService,
      ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
      ILoadUserProfileHierarchyLevelListService loadUserUserProfileHierarchyLevelService,
      ISaveUserProfileHierarchyLevelService saveUserUserProfileHierarchyLevelService,
      ILoadProfileListService loadProfileListService,
      ISaveProfileService saveProfileService,
      ILoadProfileAccessPermissionAssociationListService loadProfileAccessPermissionAssociationListService,
      IEnumerableExtensionsService enumerableService)
    {
      if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
      _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
      _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
      _loadUserUserProfileHierarchyLevelService = loadUserUserProfileHierarchyLevelService ?? throw new ArgumentNullException(nameof(loadUserUserProfileHierarchyLevelService));
      _saveUserUserProfileHierarchyLevelService = saveUserUserProfileHierarchyLevelService ?? throw new ArgumentNullException(nameof(saveUserUserProfileHierarchyLevelService));
      _loadProfileListService = loadProfileListService ?? throw new ArgumentNullException(nameof(loadProfileListService));
      _saveProfileService = saveProfileService ?? throw new ArgumentNullException(nameof(saveProfileService));
      _loadProfileAccessPermissionAssociationListService = loadProfileAccessPermissionAssociationListService ?? throw new ArgumentNullException(nameof(loadProfileAccessPermissionAssociationListService));
      _enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public async Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken)
    {
      bool isSeedingSuccessfully = true;
      // The store service is fetched before the try block so that the finally block can always
      // commit or roll back on it.
      IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
      try
      {
        databaseStoreService.StartTransaction(null);

        // Returning here leaves the flag true, so the finally block still commits the transaction
        // that was just started.
        if (!_typeResolverService.IsResolvable<IProvideUserProfileHierarchyLevelSeedsService>(seedProviderServiceId))
        {
          return;
        }

        IProvideUserProfileHierarchyLevelSeedsService seedProvider = _typeResolverService.Resolve<IProvideUserProfileHierarchyLevelSeedsService>(seedProviderServiceId);
        string systemLanguage = _loadCommonSystemConfigurationService.Load().SystemLanguage;
        // An unknown language name makes the CultureInfo constructor throw, which the general
        // catch turns into a rollback.
        var SystemCultureInfo = new System.Globalization.CultureInfo(systemLanguage);
        // The seeds are materialized once so that both loops below work on the same seed
        // instances.
        var userProfileHierarchyLevelsSeeds = seedProvider.GetSeed(SystemCultureInfo).ToList();

        // This snapshot is taken before any change and is used by both loops, so a level
        // deactivated earlier in an earlier run is still found by Id and reactivated if it is
        // seeded again.
        var existingUserProfileHierarchyLevels = (await _loadUserUserProfileHierarchyLevelService.LoadAsync(null, cancellationToken)).ToList();
        // Levels count as equal when their Ids match; the empty array only fixes the element type
        // of the comparer.
        var comparer = _enumerableService.CreateComparerForElements(Array.Empty<UserProfileHierarchyLevel>(), (o1, o2) => o1?.Id == o2?.Id);

        // Example: stored A (active), B (active) and C (inactive), seeds B and D; Except by Id
        // leaves A and C, and the IsActive filter keeps only A.
        var activeExistingUserProfileHierarchyLevels = existingUserProfileHierarchyLevels.Except(userProfileHierarchyLevelsSeeds, comparer).Where(hl => hl?.IsActive == true).ToList();
        // Profiles are loaded once, up front, instead of once per level.
        var existingProfiles = (await _loadProfileListService.LoadAsync(cancellationToken)).ToList();
        foreach (var activeExistingUserProfileHierarchyLevel in activeExistingUserProfileHierarchyLevels)
        {
          if (activeExistingUserProfileHierarchyLevel != null)
          {
            // Every profile found on this level is detached from it.
            foreach (var existingProfile in existingProfiles.Where(p => p?.UserProfileHierarchyLevelId == activeExistingUserProfileHierarchyLevel.Id))
            {
              existingProfile.UserProfileHierarchyLevelId = null;
              // The profile's current permission associations are loaded and handed to the update
              // together with the detached profile.
              var permissions = await _loadProfileAccessPermissionAssociationListService.LoadAsync(existingProfile.Id, cancellationToken);
              await _saveProfileService.UpdateProfileAsync(existingProfile, permissions, cancellationToken);
            }
            // The level is deactivated only after all of its profiles have been saved without it.
            activeExistingUserProfileHierarchyLevel.IsActive = false;
            await _saveUserUserProfileHierarchyLevelService.UpdateProfileHierarchyLevelAsync(activeExistingUserProfileHierarchyLevel, cancellationToken);
          }
        }

        foreach (var userProfileHierarchyLevelSeed in userProfileHierarchyLevelsSeeds)
        {
          if (userProfileHierarchyLevelSeed != null)
          {
            // Continuing the example, B is found here and updated, while D is not and is added; C
            // is never touched and stays inactive.
            UserProfileHierarchyLevel? existingUserProfileHierarchyLevel = existingUserProfileHierarchyLevels.FirstOrDefault(hl => hl?.Id == userProfileHierarchyLevelSeed.Id);
            if (existingUserProfileHierarchyLevel == null)
            {
              await _saveUserUserProfileHierarchyLevelService.AddProfileHierarchyLevelAsync(userProfileHierarchyLevelSeed, cancellationToken);
            }
            else
            {
              existingUserProfileHierarchyLevel.Name = userProfileHierarchyLevelSeed.Name;
              existingUserProfileHierarchyLevel.Description = userProfileHierarchyLevelSeed.Description;
              existingUserProfileHierarchyLevel.Level = userProfileHierarchyLevelSeed.Level;
              // Setting IsActive again brings back a seeded level that an earlier run had
              // deactivated.
              existingUserProfileHierarchyLevel.IsActive = true;
              await _saveUserUserProfileHierarchyLevelService.UpdateProfileHierarchyLevelAsync(existingUserProfileHierarchyLevel, cancellationToken);
            }
          }
        }
      }
      catch (DataStoreException ex)
      {
        // Both handlers clear the flag so that the finally block rolls back, and then rethrow the
        // original exception.
        _logger.Error(ex, "Data store failure while seeding user profile hierarchy levels.");
        isSeedingSuccessfully = false;
        throw;
      }
      catch (Exception ex)
      {
        _logger.Error(ex, "Failure while seeding user profile hierarchy levels");
        isSeedingSuccessfully = false;
        throw;
      }
      finally
      {
        // A cancelled call throws inside the try, is caught by the general handler and therefore
        // also ends in a rollback.
        if (!isSeedingSuccessfully)
        {
          databaseStoreService.Rollback();
        }
        else
        {
          databaseStoreService.Commit();
        }
      }
    }
  }
}
