using System;
using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.LayoutConfiguration;

namespace QuareVel.ANNA.Services.Services.LayoutConfiguration
{
    /// <summary>
    /// The class to register components solely related to layout configuration.
    /// </summary>
    internal static class DependencyRegistrationLayoutConfiguration
    {
        /// <summary>
        /// Registers the dependencies related to layout configuration.
        /// </summary>
        /// <param name="typeRegistrationService">The type registration service object instance.</param>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Every registration uses TryRegister with a lifetime scope. A binding already
            // registered for an interface is kept and is not replaced.
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            //
            // services --------------------------
            //

            // load audit trail ui configuration
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<AuditTrailUiLayoutConfiguration>, LoadAuditTrailUiLayoutConfigurationService>();

            // save audit trail ui configuration
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<AuditTrailUiLayoutConfiguration>, SaveAuditTrailUiLayoutConfigurationService>();

            // load message hub ui configuration
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<MessageHubUiLayoutConfiguration>, LoadMessageHubUiLayoutConfigurationService>();

            // save message hub ui configuration
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<MessageHubUiLayoutConfiguration>, SaveMessageHubUiLayoutConfigurationService>();

            // load patient demographics ui configuration
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<PatientDemographicsUiLayoutConfiguration>, LoadPatientDemographicsUiLayoutConfigurationService>();

            // save patient demographics ui configuration
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<PatientDemographicsUiLayoutConfiguration>, SavePatientDemographicsUiLayoutConfigurationService>();
            
            // provide reset patient demographics ui configuration
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideResetPatientDemographicsUiLayoutConfigurationService, SavePatientDemographicsUiLayoutConfigurationService>();

            // load patient list ui configuration
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ILoadConfigurationService<PatientListUiLayoutConfiguration>, LoadPatientListUiLayoutConfigurationService>();

            // save patient list ui configuration
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ISaveConfigurationService<PatientListUiLayoutConfiguration>, SavePatientListUiLayoutConfigurationService>();
        }
    }
}
