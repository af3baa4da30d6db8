using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.Reports.Services
{
    /// <summary>
    ///     CP(2202240921) Dependecy registration for the report creation queues
    /// </summary>
    internal static class DependencyRegistrationReportServices
    {
        /// <summary>
        ///     CP(2202240920) Registers all required dependencies for the report creation queues
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service.</param>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Fails fast with the parameter name instead of a null reference on the first
            // registration.
            if(typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each type is registered per lifetime scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAvailableApplicationReportsService, AvailableReportInformationProviderService>();
            // The two creation services are registered as their own concrete types, so callers
            // resolve them directly rather than through an interface.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<XtraPatientTestsReportCreationService, XtraPatientTestsReportCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<XtraSideBySidePatientTestsReportCreationService, XtraSideBySidePatientTestsReportCreationService>();
        }
    }
}
