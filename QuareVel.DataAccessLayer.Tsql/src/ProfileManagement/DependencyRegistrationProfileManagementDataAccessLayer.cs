/*
 * Registers the T-SQL profile management data access classes with the IoC type registration
 * service, mapping each data access contract interface to one concrete class. The single static
 * method checks its argument and then makes one TryRegisterTypeAsLifetimeScope call per mapping.
 * After that, the container can resolve these services by interface. It keeps no state of its own.
 */
using QuareVel.DataAccessLayer.Contracts.ProfileManagement;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataAccessLayer.Tsql.ProfileManagement.AccessPermissionAssociations;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement;

static class DependencyRegistrationProfileManagementDataAccessLayer
{
    /// <summary>
    /// The null check runs before any registration, so a null argument throws without registering
    /// anything.
    /// </summary>
    public static void RegisterProfileManagementServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Profile records get four services: list loading, add, change and delete.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadProfileListDataAccessService, ProfileListDataAccessLoadService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddProfileDataAccessService, ProfileAddDataAccessService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeProfileDataAccessService, ProfileChangeDataAccessService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteProfileDataAccessService, ProfileDeleteDataAccessService>();
        
        // User profile hierarchy levels get load, add and change services plus two verification
        // services, one for profile existence and one for duplicate levels. No delete service is
        // registered for this group.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadUserProfileHierarchyLevelListDataAccessService, UserProfileHierarchyLevelListDataAccessLoadUserService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddUserProfileHierarchyLevelDataAccessService, UserProfileHierarchyLevelAddDataAccessService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeUserProfileHierarchyLevelDataAccessService, UserProfileHierarchyLevelChangeDataAccessService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyUserProfileExistenceDataAccessService, VerifyUserProfileExistenceDataAccessService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyDuplicateUserProfileHierarchyLevelDataAccessService, VerifyDuplicateUserProfileHierarchyLevelDataAccessService>();
        
        // Access permission associations come from the AccessPermissionAssociations namespace. A
        // load by access permission id and a full list load are registered next to add, delete and
        // change.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadAccessPermissionAssociationsByAccessPermissionIdDataAccessService, ProfileAccessPermissionAssociationLoadByAccessPermissionIdService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadAccessPermissionAssociationsDataAccessService, ProfileAccessPermissionAssociationListDataAccessLoadService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAddProfileAccessPermissionAssociationDataAccessService, ProfileAccessPermissionAssociationAddDataAccessService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteProfileAccessPermissionAssociationDataAccessService, ProfileAccessPermissionAssociationDeleteDataAccessService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IChangeProfileAccessPermissionAssociationDataAccessService, ProfileAccessPermissionAssociationChangeDataAccessService>();
    }
}
