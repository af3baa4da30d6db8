/*
 * Registers the application management services with the container, each contract mapped to its
 * implementation with lifetime-scope registration. Register must run before any of these services
 * are resolved, because several implementations take other entries of this list as constructor
 * arguments. For example, the environment information service needs the system information
 * service, and the file system operating service needs the environment information service.
 */
namespace QuareVel.ApplicationManagement;

using System;
using Configuration.Contracts.Services;
using Contracts.Services;
using Services;
using IoC.Contracts.Services;
using Model;

/// <summary>
///     The class DependencyRegistrationApplicationManagement which registers all types
///     declared in this
///     assembly. The registrations are performed via method
///     <see cref="Register" />.
/// </summary>
internal static class DependencyRegistrationApplicationManagement
{
    /// <summary>
    ///     Registers all types declared in this assembly.
    /// </summary>
    /// <param name="typeRegistrationService">
    ///     Service to register types.
    /// </param>
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            // The check comes before the first registration, so a null argument leaves nothing
            // half registered.
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationNameService,
            ApplicationNameProviderService>();

        // The setup service registered below stores under the same settings key that this service
        // reads, so consumers see what setup stored.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IApplicationSystemInformationService,
            ApplicationSystemInformationService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISetupApplicationSystemInformationService,
            ApplicationSystemInformationSetupService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IApplicationEnvironmentInformationService,
            ApplicationEnvironmentInformationService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISetupApplicationEnvironmentInformationService,
            ApplicationEnvironmentInformationSetupService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationCountryListService,
            ApplicationCountryListProviderService>();

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<MessagingNotificationSystemConfiguration>,
                LoadMessagingNotificationSystemConfigurationService>();

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<MessagingNotificationSystemConfiguration>,
                SaveMessagingNotificationSystemConfigurationService>();

        // This one is registered under its concrete class rather than a contract, because
        // ApplicationSystemInformationSetupService.SetupDbDependant resolves it by that class.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<SystemConfigurationCapabilitiesProviderService,
            SystemConfigurationCapabilitiesProviderService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationFileSystemOperatingService,
            ApplicationFileSystemOperatingService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILogApplicationEnvironmentService,
            LogApplicationEnvironmentService>();
    }
}
