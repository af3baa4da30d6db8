using QuareVel.ANNA.Services.AudiologyTestManagement;
using QuareVel.ANNA.Services.PatientManagement;
using QuareVel.ANNA.Services.Services.ApplicationManagement;
using QuareVel.ANNA.Services.Services.AuditTrail;
using QuareVel.ANNA.Services.Services.Help;
using QuareVel.ANNA.Services.Services.InstrumentManagement;
using QuareVel.ANNA.Services.Services.LayoutConfiguration;
using QuareVel.ANNA.Services.Services.PatientManagement;
using QuareVel.ANNA.Services.Services.ProfileManagement;
using QuareVel.ANNA.Services.Services.SystemMaintenance;
using QuareVel.ANNA.Services.Services.SystemRecoveryManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.SystemRecoveryManagement.Contracts;
using System;

namespace QuareVel.ANNA.Services
{
    /// <summary>
    /// Entry point that wires the service layer into the dependency container by calling each
    /// sub-area's registration in turn.
    /// </summary>
    public static class DependencyRegistrationAnnaServices
    {
        /// <summary>
        /// Throws ArgumentNullException when the registration service is null, before any
        /// registration is attempted.
        /// </summary>
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            // Check sanity.

            if (typeRegistrationService == null)
            {
                // Failing here keeps a partly registered container from being built.
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Register sub dependency root - add the PatientManagement services.

            DependencyRegistrationPatientManagementServices.Register(typeRegistrationService);

            // Register sub dependency root - add the ApplicationManagement services.

            DependencyRegistrationApplicationManagement.Register(typeRegistrationService);

            // Register sub dependencies AudiologyTestManagement.

            DependencyRegistrationAudiologyTestManagement.Register(typeRegistrationService);

            // Register sub dependency root - add the Help services.

            DependencyRegistrationHelp.Register(typeRegistrationService);

            // Register sub dependency root - add the LayoutConfiguration services.

            DependencyRegistrationLayoutConfiguration.Register(typeRegistrationService);

            // Register sub dependency root - add the SystemRecoveryManagement services.

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IApplicationBackupService, StandaloneApplicationBackupService>();

            // Register sub dependency root - add the AuditTrail services.

            DependencyRegistrationAuditTrailManagement.Register(typeRegistrationService);

            // Register sub dependencies root - add the PatientManagement services.

            DependencyRegistrationPatientManagement.Register(typeRegistrationService);

            // Register sub dependency root - add the ProfileManagement services.

            DependencyRegistrationProfileManagement.Register(typeRegistrationService);

            // Register sub dependencies root - add the SystemMaintenance services.

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Contracts.SystemMaintenance.IProvideStandaloneApplicationDataStorePackService, StandaloneApplicationDataStorePackService>();

            // Register sub dependencies root - add the InstrumentManagement services.

            DependencyRegistrationInstrumentManagement.Register(typeRegistrationService);
        }
    }
}
