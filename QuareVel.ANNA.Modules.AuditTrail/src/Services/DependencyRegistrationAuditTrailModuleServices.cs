/*
 * Registers the module's four audit-trail detail providers against one shared contract, so that
 * code resolving IProvideAuditTrailDetailsService can obtain each of them. Register must run with
 * a registration service before any of these providers can be resolved.
 */
namespace QuareVel.ANNA.Modules.AuditTrail.Services
{
    using System;
    using QuareVel.ANNA.Modules.AuditTrail.Services.Contracts;
    using QuareVel.ANNA.Modules.AuditTrail.Services.DetailsProviderServices;
    using QuareVel.IoC.Contracts.Services;

    /// <summary>
    /// Services for module dependency registration.
    /// </summary>
    public class DependencyRegistrationAuditTrailModuleServices
    {
        #region public Methods
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null registration service is rejected with ArgumentNullException before any
            // provider is registered.
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            // Each call registers a different provider under the same contract and passes a
            // different integer, from 0 to 3.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailDetailsService, UserLoginAuditTrailDetailsProviderService>(0);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailDetailsService, DeviceConnectionAuditTrailDetailsProviderService>(1);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailDetailsService, ModuleNavigationAuditTrailDetailsProviderService>(2);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAuditTrailDetailsService, AuditTrailConfigurationSettingAuditTrailDetailsProviderService>(3);
        }
        #endregion
    }
}
