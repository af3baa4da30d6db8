/*
 * Registers the user-management services with the container through the supplied registration
 * service, all as lifetime-scope registrations. Most calls map a contract interface to its
 * implementation. A few also pass an extra argument: the message category id, the factory-default
 * signature or the user-seeding signature. The last two register concrete classes against
 * themselves. The method only records mappings and builds no service instances itself.
 */
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Services;
using QuareVel.UserManagement.Services.Authentication;
using QuareVel.UserManagement.Services.Authentication.Helper;
using QuareVel.UserManagement.Services.Authentication.Passwords;
using QuareVel.UserManagement.Services.Seeds;
using QuareVel.UserManagement.Services.SystemConfiguration;

namespace QuareVel.UserManagement
{
    /// <summary>
    /// Provides all required dependency registrations.
    /// </summary>
    public static class DependencyRegistrationUserManagement
    {
        /// <summary>
        /// The method is internal, so only code in this assembly can run the registration. A null
        /// registration service is rejected before any mapping is recorded.
        /// </summary>
        internal static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            // Besides the interface-to-implementation mapping, this call passes
            // UserManagementMessageIds.CategoryId as an extra registration argument.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideMessageIdInformationService, UserManagementMessageIdInformationService>(UserManagementMessageIds.CategoryId);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadUserListService, LoadUsersService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISaveUserService, SaveUserService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeleteUserService, DeleteUserService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExtractUserInformationService, UserInformationExtractionService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAuthenticateUserService, UserAuthenticationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvidePasswordEncryptionService, PasswordEncryptionProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidatePasswordService, PasswordValidationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidateUserLockedService, UserLockValidationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidatePasswordComplexityService, PasswordComplexityValidationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISetupUserManagementSystemInformationService, SetupUserManagementSystemInformationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IUserManagementSystemInformationService, UserManagementSystemInformationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUserNamesService, LoadUserNamesService>();
            // The configuration load and save contracts are closed over
            // UserManagementConfiguration, so these implementations serve only that configuration
            // type. DeleteUserService depends on the load side to find the auto-login user.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Configuration.Contracts.Services.ILoadConfigurationService<UserManagementConfiguration>, UserManagementSystemConfigurationLoadService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Configuration.Contracts.Services.ISaveConfigurationService<UserManagementConfiguration>, UserManagementSystemConfigurationSaveService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IResetUserAccountService, UserAccountResetService>();
            // The profile-management reset service is registered here as well, using fully
            // qualified ProfileManagement types.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ProfileManagement.Contracts.Services.IResetUserProfileService, ProfileManagement.Services.ResetUserProfileService>();
            // This verification service and the user seed provider below both carry
            // Signatures.FactoryDefaultSettings as an extra registration argument.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IVerifyActiveAdministrativeUserAccountService, ActiveAdministrativeUserAccountVerificationService>(Signatures.FactoryDefaultSettings);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IReloadAuthenticationInformationService, ReloadUserAuthenticationInformationService>();
            // The user seeding service is registered under the general ApplicationManagement
            // seeding contract with the user data seeding signature. This is a separate
            // registration from the user-specific seed provider on the next line.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ApplicationManagement.Contracts.Services.ISeedDataService, SeedUsersService>(ServiceSignature.UserDataSeedingService);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideUserSeedService, FactoryDefaultUserSeedProviderService>(Signatures.FactoryDefaultSettings);
            // These two classes are registered as themselves with no separate contract, so
            // consumers must depend on the concrete types.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AuthenticationInformationCreationService, AuthenticationInformationCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<AuthenticationResultInformationCreationService, AuthenticationResultInformationCreationService>();
        }
    }
}
