/*
 * Rebuilds the fixed administrator profile so it is granted every permission the running branding
 * exposes. In a transaction on a data store from the factory, it gathers all permission Ids from
 * the categories service, builds one granted association per distinct Id, and sets the hierarchy
 * level only when the system supports hierarchical profiles. It then updates the stored
 * administrator profile or adds a new one. A save that reports failure rolls back and returns
 * false; an exception rolls back, is logged and rethrown; otherwise the transaction commits and
 * true is returned.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;

namespace QuareVel.ProfileManagement.Services;

/// <summary>
/// Service to reset the administrative user profile
/// </summary>
internal class ResetUserProfileService : IResetUserProfileService
{
    #region Private fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadProfileListService _loadProfilesService;
    private readonly ISaveProfileService _saveProfileService;

    private readonly IProvideProfilePermissionCategoriesService<ApplicationManagement.Model.ApplicationBranding>
        _provideProfilePermissionCategoriesService;

    private readonly IApplicationSystemInformationService _applicationSystemInformationService;

    /// <summary>
    /// These fixed values are written on every reset, replacing any name or description edited
    /// since.
    /// </summary>
    private readonly string _administrativeProfileName = "Administrator";
    private readonly string _administrativeProfileDescription = "Profile with administrative permissions";

    #endregion

    #region Constructors

    public ResetUserProfileService(
        Logger.Contracts.Services.ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadProfileListService loadProfilesService,
        ISaveProfileService saveProfileService,
        IProvideProfilePermissionCategoriesService<ApplicationManagement.Model.ApplicationBranding>
            provideProfilePermissionCategoriesService,
        IApplicationSystemInformationService applicationSystemInformationService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService =
            dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadProfilesService = loadProfilesService ?? throw new ArgumentNullException(nameof(loadProfilesService));
        _saveProfileService = saveProfileService ?? throw new ArgumentNullException(nameof(saveProfileService));
        _provideProfilePermissionCategoriesService = provideProfilePermissionCategoriesService ??
                                                     throw new
                                                         ArgumentNullException(nameof(
                                                             provideProfilePermissionCategoriesService));
        _applicationSystemInformationService = applicationSystemInformationService ??
                                               throw new
                                                   ArgumentNullException(nameof(applicationSystemInformationService
                                                   ));
        // The log factory is used only to create this logger and is not kept.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Implementation of IResetUserProfileService

    /// <summary>
    /// Deletes the existing administrative user profile and establishes a new one
    /// </summary>
    public bool TryResetAdministratorUserProfile()
    {
        // The store is fetched before the try, so a failure here is thrown without any rollback.
        var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(
            DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // caution - uses new data store instance so we don't corrupt any data set caches 
            dataStore.StartTransaction(null);

            // list all permissions of respective branding and platform
            var applicationInformation = _applicationSystemInformationService.Get();
            // The permission sequences are deferred, so their resource lookups run during the
            // SelectMany below, inside the transaction.
            var profilePermissionCategories = _provideProfilePermissionCategoriesService.GetPermissionCategories(
                applicationInformation.ApplicationBranding);

            // create list of all permissions for administrative profile
            List<Model.ProfileAccessPermissionAssociation> profilePermissionsAssociations = profilePermissionCategories
                .SelectMany(pc => pc.Permissions)
                .Where(ap => ap is not null)
                .Select(ap => ap.Id)
                .Distinct()
                .Select(id => new Model.ProfileAccessPermissionAssociation
                    {
                        ProfileId = Signatures.AdministrativeProfileId, AccessPermissionId = id,
                        AccessPermissionFlag = true
                    }
                )
                .ToList();

            // Missing capabilities count as no hierarchy support.
            bool supportsHierarchy =
                applicationInformation.SystemConfigurationCapabilities?.SupportsHierarchicalUserProfile ?? false;
            // Without hierarchy support the level is null, which also clears any level an existing
            // administrator profile had.
            var adminUserAdminHierarchyLevelId = supportsHierarchy
                ? (Guid?)Signatures.AdminUserProfileHierarchyLevelId
                : null;

            // load profile, if present
            Model.UserProfile? foundStoredUserProfile = _loadProfilesService.Load(Signatures.AdministrativeProfileId);
            (bool returnValue, Guid? profileId) saveResult;
            // An existing profile keeps its stored record but gets name, description and hierarchy
            // level overwritten and receives the full new association list.
            if (foundStoredUserProfile != null)
            {
                // if profile found, overwrite permissions
                foundStoredUserProfile.Name = _administrativeProfileName;
                foundStoredUserProfile.Description = _administrativeProfileDescription;
                foundStoredUserProfile.UserProfileHierarchyLevelId = adminUserAdminHierarchyLevelId;

                saveResult = _saveProfileService.UpdateProfile(foundStoredUserProfile,
                    profilePermissionsAssociations);
            }

            else
            {
                // instantiate administrator user profile
                var administratorProfile = new Model.UserProfile
                {
                    Id = Signatures.AdministrativeProfileId, Name = _administrativeProfileName,
                    Description = _administrativeProfileDescription,
                    UserProfileHierarchyLevelId = adminUserAdminHierarchyLevelId
                };

                // A new profile is created under the fixed administrative Id, so later resets find
                // it and take the update path.
                saveResult = _saveProfileService.AddProfile(administratorProfile, profilePermissionsAssociations);
            }

            // Only the success flag is checked; a false result is handled without an exception,
            // unlike the catch below.
            if (!saveResult.returnValue)
            {
                _logger.Error("Can't save new administrative user profile");
                dataStore.Rollback();
                return false;
            }

            // True is returned only after this commit succeeds; a failing commit goes to the catch
            // and is rethrown.
            dataStore.Commit();
        }

        catch (Exception e)
        {
            // Rollback happens before logging so the transaction is closed before the exception
            // leaves the method.
            dataStore.Rollback();
            _logger.Error(e, "Failure while resetting administrative user profile");
            throw;
        }

        return true;
    }

    #endregion
}
