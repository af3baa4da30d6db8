/*
 * Registers the profile-management services with the dependency container by pairing each contract
 * interface with its implementation in a lifetime scope. Most pairs are registered without a key.
 * Where several implementations share one interface, each registration passes a distinguishing
 * argument: an ApplicationDevicePlatform value for the platform permission category providers, and
 * ServiceSignature values for the two data seeders. The factory-default seed providers are
 * registered under Signatures.FactoryDefaultSettings.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.ProfileManagement.Services;
using QuareVel.ProfileManagement.Services.AccessPermissions;
using QuareVel.ProfileManagement.Services.PlatformProfilePermissions;
using QuareVel.ProfileManagement.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Services.Seeds;

namespace QuareVel.ProfileManagement;

internal static class DependencyRegistrationProfileManagement
{
    /// <summary>
    /// Must run with a non-null registration service. All registrations go through
    /// TryRegisterTypeAsLifetimeScope, so every implementation listed here gets the lifetime-scope
    /// lifetime.
    /// </summary>
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // The null check runs before any registration, so a null argument throws without
        // registering any of the types below.
        if (typeRegistrationService == null) {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // The message-id provider is registered with ProfileManagementMessageIds.CategoryId as its
        // argument, unlike the unkeyed registrations that follow.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, ProfileManagementMessageIdInformationService>(ProfileManagementMessageIds.CategoryId);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideProfileInformationService, ProfileInformationProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadProfileListService, LoadProfilesService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveProfileService, SaveProfileService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteProfileService, DeleteProfileService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadUserProfileHierarchyLevelListService, LoadUserProfileHierarchyLevelsService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveUserProfileHierarchyLevelService, SaveUserProfileHierarchyLevelService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadProfileAccessPermissionAssociationListService, LoadProfileAccessPermissionAssociationsService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveProfileAccessPermissionAssociationService, SaveProfileAccessPermissionAssociationService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteProfileAccessPermissionAssociationService, DeleteProfileAccessPermissionAssociationService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyAccessPermissionService, UserManagementSystemInformationVerifyAccessPermissionService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddAccessPermissionToProfileService, AddAccessPermissionToProfileService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAccessPermissionTranslationService, AccessPermissionTranslationProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyIsAccessPermissionGrantedService, VerifyIsAccessPermissionGrantedService>();
        // The branding-to-platform mapping and the categories provider on the next line are both
        // closed over ApplicationBranding and ApplicationDevicePlatform. The provider therefore
        // works with the same platform values used as keys below.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationBrandingApplicationDevicePlatformMappingService<ApplicationBranding, ApplicationDevicePlatform>, ApplicationBrandingApplicationDevicePlatformMappingProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideProfilePermissionCategoriesService<ApplicationBranding>, ProfilePermissionCategoriesProviderService<ApplicationBranding, ApplicationDevicePlatform>>();
        // These five registrations share one interface and differ only by their
        // ApplicationDevicePlatform key.
        // ApplicationBrandingApplicationDevicePlatformMappingProviderService returns the same five
        // platforms for every branding. A platform added here must also be added to its
        // ManagedPlatforms array, and one removed here must be removed there.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationPlatformProfilePermissionCategoriesService, Algo7IApplicationPlatformProfilePermissionCategoriesProviderService>(ApplicationDevicePlatform.Algo7i);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationPlatformProfilePermissionCategoriesService, AccuScreenApplicationPlatformProfilePermissionCategoriesProviderService>(ApplicationDevicePlatform.AccuScreen);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationPlatformProfilePermissionCategoriesService, QScreenApplicationPlatformProfilePermissionCategoriesProviderService>(ApplicationDevicePlatform.QScreen);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationPlatformProfilePermissionCategoriesService, SentieroApplicationPlatformProfilePermissionCategoriesProviderService>(ApplicationDevicePlatform.Sentiero);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationPlatformProfilePermissionCategoriesService, AudxNavProApplicationPlatformProfilePermissionCategoriesProviderService>(ApplicationDevicePlatform.AudX_NavPro);
        // Registered unkeyed after the five keyed category providers above.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePlatformProfilePermissionsService, PlatformProfilePermissionProviderService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUserProfileSeedsService, FactoryDefaultUserProfilesSeedProviderServices>(Signatures.FactoryDefaultSettings);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedDataService, SeedUserProfileService>(ServiceSignature.ProfileDataSeedingService);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUserProfileHierarchyLevelSeedsService, FactoryDefaultUserProfileHierarchyLevelsSeedProviderServices>(Signatures.FactoryDefaultSettings);
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISeedDataService, SeedUserProfileHierarchyLevelService>(ServiceSignature.ProfileHierarchyLevelDataSeedingService);
    }
}
