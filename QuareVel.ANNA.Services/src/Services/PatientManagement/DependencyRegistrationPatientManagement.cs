/*
 * Registers the patient-management services with the container, each as a lifetime-scoped mapping
 * from a contract to an implementation. Most contracts get a single unkeyed implementation. The
 * tracking and local field-configuration set providers are keyed by signatures, so several
 * implementations of one contract sit side by side and are picked by key. The maintenance job
 * implementation is registered under three keys of different kinds. Register needs a registration
 * service and only adds mappings; it resolves nothing itself.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Local;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Model;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.ANNA.Services.Services.PatientManagement.Maintenance;
using QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations;
using QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Local;
using QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Tracking;

namespace QuareVel.ANNA.Services.Services.PatientManagement
{
    internal static class DependencyRegistrationPatientManagement
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }
            // Each call maps one contract to one implementation for the lifetime scope; the
            // unkeyed ones here are resolved by contract alone.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ISearchPatientsService, PatientsSearchService>();
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ISearchChangedPatientsService, ChangedPatientsSearchService>();
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ILoadPatientsOverviewService, PatientsOverviewLoadService>();
            // The load-options contract is generic, and this provider is bound to its
            // DataLoadOption form.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvidePatientDataLoadOptionsService<DataLoadOption>, PatientDataLoadOptionsProviderService>();
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideConfigurablePatientFieldsService, ConfigurablePatientFieldsProviderService>();
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IVerifyConfigurablePatientViewFieldAvailabilityService, ConfigurablePatientViewFieldAvailabilityVerificationService>();

            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ICleanWorklistService, CleanWorklistService>();

            //Patient Field Configuration Sets
            //Tracking
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ILoadTrackingPatientFieldConfigurationSetService, TrackingPatientFieldConfigurationSetLoadingService>();
            // Five implementations of the same tracking provider contract follow, each under its
            // own signature key: the factory defaults, three tracking systems and one data
            // exchange. The key given at resolution decides which one is built.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideTrackingPatientFieldConfigurationSetService, FactoryDefaultTrackingPatientFieldConfigurationSetProviderService>(Signatures.FactoryDefaultSettings);
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideTrackingPatientFieldConfigurationSetService, PrisariaUkDefaultScreeningPatientFieldConfigurationSetProviderService>(Signatures.TrackingSystemPrisariaUk);
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideTrackingPatientFieldConfigurationSetService, HiTrackDefaultScreeningPatientFieldConfigurationSetProviderService>(Signatures.TrackingSystemHiTrack);
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideTrackingPatientFieldConfigurationSetService, AustraliaQueenslandScreeningPatientFieldConfigurationProviderService>(Signatures.TrackingSystemAustraliaQueensland);
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideTrackingPatientFieldConfigurationSetService, BavariaSolronorScreenPatientFieldConfigurationSetProviderService>(Signatures.DataExchangeBavariaSolronor);

            //Local
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<ILoadLocalPatientFieldConfigurationSetService, LocalPatientFieldConfigurationSetLoadingService>();
            // Local sets have one keyed provider, for the factory defaults only.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideLocalPatientFieldConfigurationSetService, FactoryDefaultLocalPatientFieldConfigurationSetProviderService>(Signatures.FactoryDefaultSettings);

            // Maintenance
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, Issue26563FixDataService>("26563");
            // The same maintenance job implementation is registered here under a signature key and
            // below under a job execution type, next to the literal string key above, so it can be
            // resolved through any of the three.
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, Issue26563FixDataService>(Signatures.FixIssue26563Job);
            typeRegistrationService
                .TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, Issue26563FixDataService>(JobExecutionType.FixIssue26563Data);
        }
    }
}
