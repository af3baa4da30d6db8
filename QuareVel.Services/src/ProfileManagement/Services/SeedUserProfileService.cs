/*
 * Adds the seed user profiles, along with their access permission associations, that do not yet
 * exist in the data store, all inside one transaction. The provider is resolved by Id and asked
 * for a profiles-and-permissions pair in the system language's culture. Seed profiles are matched
 * to stored profiles by Id; only unmatched ones are added, and stored profiles are left as they
 * are. The finally block commits unless an exception was caught, in which case it rolls back and
 * rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ProfileManagement.Services
{
  internal class SeedUserProfileService : ISeedDataService
  {
    private readonly Logger.Contracts.Services.ILogger _logger;

    private readonly ITypeResolverService _typeResolverService;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;

    private readonly ILoadProfileListService _loadUserProfileService;
    private readonly ISaveProfileService _saveUserProfileService;

    public SeedUserProfileService(
      Logger.Contracts.Services.ILogFactoryService logFactoryService,
      ITypeResolverService typeResolverService,
      IProvideDataStoreFactoryService dataStoreFactoryService,
      ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
      ILoadProfileListService loadUserProfileService,
      ISaveProfileService saveUserProfileService)
    {
      // The log factory is used only to create the logger and is not stored.
      if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
      _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
      _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
      _loadUserProfileService = loadUserProfileService ?? throw new ArgumentNullException(nameof(loadUserProfileService));
      _saveUserProfileService = saveUserProfileService ?? throw new ArgumentNullException(nameof(saveUserProfileService));

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public async Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken)
    {
      bool isSeedingSuccessfully = true;
      IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
      try
      {
        databaseStoreService.StartTransaction(null);

        // An unresolvable provider Id ends the call with no changes, and the finally block commits
        // the empty transaction.
        if (!_typeResolverService.IsResolvable<IProvideUserProfileSeedsService>(seedProviderServiceId))
        {
          return;
        }

        IProvideUserProfileSeedsService seedProvider = _typeResolverService.Resolve<IProvideUserProfileSeedsService>(seedProviderServiceId);
        string systemLanguage = _loadCommonSystemConfigurationService.Load().SystemLanguage;
        var SystemCultureInfo = new System.Globalization.CultureInfo(systemLanguage);
        (IEnumerable<UserProfile> profiles, IEnumerable<ProfileAccessPermissionAssociation> permissions) seeding = seedProvider.GetSeed(SystemCultureInfo);
        // A null or empty profile set also returns early and is committed without changes.
        if (seeding.profiles == null || !seeding.profiles.Any()) { return; }

        // The work is done in two passes: first the Ids of the seeds that have no stored match are
        // collected, then each one is added.
        var userProfileIdsToAdd = new List<Guid>();
        var userProfilesSeeds = seeding.profiles.ToList();
        var existingUserProfiles = (await _loadUserProfileService.LoadAsync(cancellationToken)).ToList();
        foreach (var userProfileSeed in userProfilesSeeds)
        {
          if (userProfileSeed != null)
          {
            // Example: with seeds P1 and P2 and only P1 stored, only P2's Id is collected.
            UserProfile? existingUserProfile = existingUserProfiles.FirstOrDefault(up => up?.Id == userProfileSeed.Id);
            if (existingUserProfile == null)
            {
              userProfileIdsToAdd.Add(userProfileSeed.Id);
            }
          }
        }

        if (userProfileIdsToAdd.Any())
        {
          foreach (var newUserProfileId in userProfileIdsToAdd)
          {
            // The profile to add is looked up again by Id in the materialized seed list.
            var profile = userProfilesSeeds.FirstOrDefault(u => u?.Id == newUserProfileId);
            // Only the associations whose ProfileId equals the new profile's Id are passed on; if
            // the provider gave no permissions at all, an empty list is used.
            var profileAccessPermissions = seeding.permissions?.Where(s => s?.ProfileId == newUserProfileId)?.ToList() ?? new();
            if (profile != null)
            {
              await _saveUserProfileService.AddProfileAsync(profile, profileAccessPermissions, cancellationToken);
            }
          }
        }
      }
      catch (DataStoreException ex)
      {
        _logger.Error(ex, "Data store failure while seeding user profiles.");
        isSeedingSuccessfully = false;
        throw;
      }
      catch (Exception ex)
      {
        // Either handler clears the flag so that the finally block rolls back, and then rethrows.
        _logger.Error(ex, "Failure while seeding user profiles and access permissions");
        isSeedingSuccessfully = false;
        throw;
      }
      finally
      {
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
