/*
 * Merges the profile permission categories of every device platform mapped to one branding into a
 * single list keyed by category Id, and fills in category names and permission names and
 * descriptions from localised static resources. The mapping service yields the platforms, the type
 * resolver supplies one category provider per platform, and each provider's categories are either
 * added or merged into a category already collected under the same Id. Localisation uses one
 * language per service instance, taken lazily from the authenticated user or else from the common
 * system configuration. Failures are logged and rethrown unchanged.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;

namespace QuareVel.ProfileManagement.Services;

#nullable enable

/// <summary>
/// Service to get profile permission categories from all profile branding / platform implementations
/// </summary>
/// <typeparam name="TBranding">branding type (see also <see cref="ApplicationManagement.Model.ApplicationBranding"/>)</typeparam>
/// <typeparam name="TPlatform">platform type</typeparam>
internal class ProfilePermissionCategoriesProviderService<TBranding, TPlatform> :
    IProvideProfilePermissionCategoriesService<TBranding>
    where TBranding : struct
    where TPlatform : struct
{
    #region Private fields

    private readonly Logger.Contracts.Services.ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideStaticResourcesService _staticResourcesProviderService;
    private readonly IProvideApplicationBrandingApplicationDevicePlatformMappingService<TBranding, TPlatform>
        _applicationBrandingApplicationDevicePlatformMappingService;

    private readonly IEnumerableExtensionsService _enumerableService;

    /// <summary>
    /// nameof yields the model type name, so permission resource keys start with
    /// "ProfilePermission" and change if the model class is renamed.
    /// </summary>
    private const string ProfilePermissionResourcePrefix = nameof(Model.ProfilePermission);
    /// <summary>
    /// Same rule as above for categories: keys start with "ProfilePermissionCategory".
    /// </summary>
    private const string ProfilePermissionCategoryResourcePrefix = nameof(Model.ProfilePermissionCategory);

    /// <summary>
    /// The language is resolved on first resource lookup, not in the constructor, and then cached
    /// for the lifetime of this instance.
    /// </summary>
    private readonly Lazy<string> _lazyUserLanguage;

    #endregion

    #region Constructors

    /// <summary>
    /// The user information and configuration services are null-checked but not stored as fields;
    /// they live on only inside the lazy language closure.
    /// </summary>
    public ProfilePermissionCategoriesProviderService(
        Logger.Contracts.Services.ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideStaticResourcesService staticResourcesProviderService,
        UserManagement.Contracts.Services.IUserManagementSystemInformationService
            userManagementSystemInformationService,
        Configuration.Contracts.Services.ILoadConfigurationService<SystemConfigurationManagement.Model.
            CommonSystemConfiguration> commonSystemConfigurationLoadingService,
        IProvideApplicationBrandingApplicationDevicePlatformMappingService<TBranding, TPlatform>
            applicationBrandingApplicationDevicePlatformMappingService,
        IEnumerableExtensionsService enumerableService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _typeResolverService = typeResolverService ??
                               throw new ArgumentNullException(nameof(typeResolverService));
        _staticResourcesProviderService = staticResourcesProviderService ??
                                          throw new ArgumentNullException(nameof(staticResourcesProviderService));
        if (userManagementSystemInformationService == null)
        {
            throw new ArgumentNullException(nameof(userManagementSystemInformationService));
        }

        if (commonSystemConfigurationLoadingService == null)
        {
            throw new ArgumentNullException(nameof(commonSystemConfigurationLoadingService));
        }

        _applicationBrandingApplicationDevicePlatformMappingService =
            applicationBrandingApplicationDevicePlatformMappingService ?? throw new
                ArgumentNullException(nameof(applicationBrandingApplicationDevicePlatformMappingService));
        _enumerableService =
            enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));

        // The log factory is used only here, so it is not kept after construction.
        _logger = logFactoryService.Create(Constants.LoggerName);

        // Lazy loaded user language - necessary for static resource retrieval
        _lazyUserLanguage = new(() =>
            userManagementSystemInformationService.AuthenticationUserInformation?.UserLanguage ??
            commonSystemConfigurationLoadingService.Load().SystemLanguage);
    }

    #endregion

    #region Implementation of IProvideProfilePermissionCategoriesService<TBranding>

    /// <summary>
    /// Returns a list of categories, each with a distinct Id; the Permissions of each are deferred
    /// LINQ sequences, so their resource lookups run each time a caller enumerates them.
    /// </summary>
    public IEnumerable<Model.ProfilePermissionCategory> GetPermissionCategories(TBranding applicationBranding)
    {
        // The generic constraints only demand struct, so the enum requirement is checked at run
        // time; these throws happen before the try and are not logged.
        if (!typeof(TBranding).IsEnum)
        {
            throw new ArgumentException("TBranding must be an enumerated type");
        }

        if (!typeof(TPlatform).IsEnum)
        {
            throw new ArgumentException("TPlatform must be an enumerated type");
        }

        List<Model.ProfilePermissionCategory> permissionCategories = [];

        // Everything inside is logged with the branding and rethrown, including the exception
        // raised when no provider is registered for a platform.
        try
        {
            // Get available application device platforms with permission
            var platforms =
                _applicationBrandingApplicationDevicePlatformMappingService.GetPlatforms(applicationBranding);

            // Create comparer to find duplicates by profile permission id (permission is a record class)
            var permissionComparer = _enumerableService.CreateComparerForElements<Model.ProfilePermission>(
                [],
                (x, y) => x?.Id == y?.Id);

            // Each platform value is boxed and passed to the resolver as the key; a null result
            // becomes an ApplicationException that names both platform and branding.
            foreach (var platform in platforms)
            {
                // Get service with permission categories implementations for respective platform
                var platformPermissionCategoryService =
                    _typeResolverService.Resolve<IProvideApplicationPlatformProfilePermissionCategoriesService>(
                        (object)platform)
                    ?? throw new ApplicationException(
                        $"IProvideProfilePermissionCategoriesService for platform \"{platform}\" / application branding \"{applicationBranding}\" not found.");

                var platformPermissionCategories = platformPermissionCategoryService.GetAll();
                // A linear search by Id over the categories gathered so far picks the branch. A
                // new Id has its permissions deduplicated by Id, mapped through
                // GetPermissionNameDescription, then the category is localised and added. A known
                // Id has the incoming permissions unioned onto the stored category's and
                // deduplicated by Id again, so the first permission seen for an Id wins. Example:
                // platform A gives category 3 with permissions 1 and 2, platform B gives category
                // 3 with 2 and 4; the result is one category 3 holding 1, 2 and 4, and B's
                // category object is not kept.
                foreach (var platformPermissionCategory in platformPermissionCategories)
                {
                    // check if permission category already exists
                    var existingPermissionCategory =
                        permissionCategories.FirstOrDefault(x => x?.Id == platformPermissionCategory.Id);

                    // if not, yet, create permission category
                    if (existingPermissionCategory == null)
                    {
                        // map permission description from static resources 
                        platformPermissionCategory.Permissions =
                            platformPermissionCategory
                                .Permissions
                                .Distinct(permissionComparer)
                                .Select(GetPermissionNameDescription);

                        // map permission category name from static resources 
                        permissionCategories.Add(GetProfilePermissionCategoryName(platformPermissionCategory));
                    }
                    else
                    {
                        // map permission description from static resources 
                        var permissions = platformPermissionCategory
                            .Permissions
                            .Distinct(permissionComparer)
                            .Select(GetPermissionNameDescription);

                        // permission category already exists: just add all distinct permissions - until we know
                        // the name of the permission category, we don't know whether it exists on all platforms
                        existingPermissionCategory.Permissions =
                            existingPermissionCategory.Permissions.Union(permissions).Distinct(permissionComparer);
                    }
                }
            }
        }
        catch (Exception e)
        {
            // The branding is put in the message because the rethrown exception may only name a
            // platform or nothing at all.
            _logger.Error(e, $"Failure getting permissions for application branding {applicationBranding}.");
            throw;
        }

        // The list holds the provider objects themselves, with Name and Permissions overwritten in
        // place.
        return permissionCategories;
    }

    /// <summary>
    /// Get profile permission name and description from localised static resources
    /// and return updated profile permission for chaining
    /// </summary>
    /// <param name="profilePermission">profile permission to process</param>
    /// <returns><paramref name="profilePermission"/> updated  name and description</returns>
    private Model.ProfilePermission GetPermissionNameDescription(Model.ProfilePermission profilePermission)
    {
        // For a permission whose Id prints as 7, the keys are "ProfilePermission_7.Name" and
        // "ProfilePermission_7.Description".
        string resourceNameName =
            $"{ProfilePermissionResourcePrefix}_{profilePermission.Id}.{nameof(Model.ProfilePermission.Name)}";
        string resourceNameDescription =
            $"{ProfilePermissionResourcePrefix}_{profilePermission.Id}.{nameof(Model.ProfilePermission.Description)}";

        try
        {
            // When TryGet returns false, the provider's own Name stays unchanged, so a missing
            // resource falls back to the untranslated value.
            if (_staticResourcesProviderService.TryGet(resourceNameName, _lazyUserLanguage.Value, out var name))
            {
                profilePermission.Name = name;
            }

            // Looked up independently of the name, so a permission can end up with a translated
            // name and an untranslated description.
            if (_staticResourcesProviderService.TryGet(resourceNameDescription, _lazyUserLanguage.Value,
                    out var description))
            {
                profilePermission.Description = description;
            }
        }

        catch (Exception e)
        {
            // Both keys are logged because the message cannot tell which of the two lookups
            // failed.
            _logger.Error(e,
                $"Failure getting name ({resourceNameName}) or description ({resourceNameDescription}) of profile permission from resource file.");
            throw;
        }

        // The same instance is returned after mutation, so the Select that calls this method
        // yields the provider's objects, not copies.
        return profilePermission;
    }

    /// <summary>
    /// Get profile permission category name from localised static resources
    /// and return updated profile permission category for chaining
    /// </summary>
    /// <param name="profilePermissionCategory">profile permission catefory to process</param>
    /// <returns><paramref name="profilePermissionCategory"/> updated with name </returns>
    private Model.ProfilePermissionCategory GetProfilePermissionCategoryName(
        Model.ProfilePermissionCategory profilePermissionCategory)
    {
        // For a category whose Id prints as 3, the key is "ProfilePermissionCategory_3.Name".
        string resourceName =
            $"{ProfilePermissionCategoryResourcePrefix}_{profilePermissionCategory.Id}.{nameof(Model.ProfilePermissionCategory.Name)}";

        try
        {
            // A missing resource leaves the provider's Name as it is.
            if (_staticResourcesProviderService.TryGet(resourceName, _lazyUserLanguage.Value, out var name))
            {
                profilePermissionCategory.Name = name;
            }
        }
        catch (Exception e)
        {
            // Logged with the key and rethrown, so the outer catch logs the same failure a second
            // time with the branding.
            _logger.Error(e,
                $"Failure getting name ({resourceName}) of profile permission category from resource file.");
            throw;
        }

        return profilePermissionCategory;
    }

    #endregion
}
