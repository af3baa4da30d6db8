/*
 * Registers the application management services with the container, each with lifetime scope, and
 * must run before any of them is resolved. The culture information provider is registered three
 * times under different ApplicationSystem keys. ApplicationLanguageListProviderService resolves it
 * by the current application system, so only these three systems get a provider from this
 * registration.
 */
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.Services.Services.ApplicationManagement.LanguageProviders;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.IoC.Contracts.Services;
using System;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement
{
    /// <summary>
    /// This class defines the dependency registration for the <see cref="IApplicationManagement"/>.
    /// </summary>
    internal class DependencyRegistrationApplicationManagement
    {
        /// <summary>
        /// This method should be called before any operations of the <see cref="IApplicationManagement" /> are called.
        /// </summary>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null registrar is rejected before any registration is made.
            if (typeRegistrationService == null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IInitializeCommonApplicationService, CommonApplicationInitializationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationLanguageListService, ApplicationLanguageListProviderService>();
            // The key passed to each call selects the provider; a language list for another
            // application system needs a keyed registration like these.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationCultureInformationService, AlgoLinkLanguageProviderService>(ApplicationSystem.AlgoLink);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationCultureInformationService, AccuLinkLanguageProviderService>(ApplicationSystem.AccuLink);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideApplicationCultureInformationService, QLinkLanguageProviderService>(ApplicationSystem.QLink);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IInitializeApplicationService, ApplicationInitializationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IInitializeCommonApplicationService, CommonApplicationInitializationService>();
            // These runners look up their seeding services by id when called, not when built.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IRunInitializeSeedComponentService, RunInitializeSeedComponentService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IRunInitializeSeedDataService, RunInitializeSeedDataService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDataStoreRecoveryInformationService, DataStoreRecoveryInformationService>();
        }
    }
}
