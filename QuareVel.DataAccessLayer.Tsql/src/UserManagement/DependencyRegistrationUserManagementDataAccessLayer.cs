/*
 * Registers the user-management data-access implementations against their contract interfaces in
 * one pass. The caller supplies the registration service, and this method maps each interface to a
 * concrete class. Most classes are registered per dependency; the user-list loader and the two
 * verification services are registered per lifetime scope. All registrations go through
 * TryRegister calls, so what a repeated call does is decided by ITypeRegistrationService.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataAccessLayer.Tsql.UserManagement.Authentication;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.Authentication;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers;
using QuareVel.DataAccessLayer.Tsql.UserManagement.DeviceUsers;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    internal static class DependencyRegistrationUserManagementDataAccessLayer
    {
        public static void RegisterUserManagementServices(
            ITypeRegistrationService typeRegistrationService)
        {
            // The null check runs before any registration, so a null service leaves nothing
            // half-registered.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // LoadUserIdsByProfileAccessPermissionService keeps only a logger and a data store
            // factory, and asks the factory for a started store on every call, so a per-dependency
            // instance carries no query state between calls.
            typeRegistrationService.TryRegisterTypeAsPerDependency<ILoadUserIdsByProfileAccessPermissionService, LoadUserIdsByProfileAccessPermissionService>();

            // The user-list loader and the two verification services below are the only
            // lifetime-scope registrations here; changing a lifetime changes how instances are
            // shared within a scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadUserListDataAccessService, UserListDataAccessLoadService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyDuplicateLoginNameDataAccessService, LoginNameVerificationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyProfileUsedByUserDataAccessService, VerifyProfileUsedByUserDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IAddUserDataAccessService, UserAddDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IChangeUserDataAccessService, UserChangeDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IDeleteUserDataAccessService, UserDeleteDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IDeactivateUserDataAccessService, UserDeactivationDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IChangeUserPasswordDataAccessService, UserPasswordChangeDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<ILockUserDataAccessService, UserLockingDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IUnlockUserDataAccessService, UserUnlockDataAccessService>();

            // Authentication lookups and login-attempt storage, plus the single-user loader, which
            // fetches by Id or by login name.
            typeRegistrationService.TryRegisterTypeAsPerDependency<ILoadAuthenticationUserInformationService, AuthenticationUserInformationLoadingService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<IStoreUserLoginAttemptDataAccessService, AuthenticationUserInformationStoreService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<ILoadSingleUserDataAccessService, LoadSingleUserDataAccessService>();

            // Device-user loaders, each registered per dependency.
            typeRegistrationService.TryRegisterTypeAsPerDependency<ILoadDeviceUsersByIdsDataAccessService, LoadDeviceUsersByIdsDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<ILoadHighPriorityUsersDataAccessService, LoadHighPriorityUsersDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<ILoadInstrumentSiteUsersDataAccessService, LoadInstrumentSiteUsersDataAccessService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<ILoadRandomUsersDataAccessService, LoadRandomUsersDataAccessService>();
        }
    }
}
