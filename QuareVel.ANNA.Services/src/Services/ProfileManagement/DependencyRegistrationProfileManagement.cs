/*
 * Registers the profile-management maintenance jobs with the container as implementations of
 * IProvideAsyncJobService. Register first checks its argument, then registers each job type twice:
 * once under the shared JobExecutionType.ApplicationMaintenance key and once under that job's own
 * Signatures constant. That leaves thirteen job types sharing the ApplicationMaintenance key.
 * Every call uses lifetime-scope registration and discards its return value, so this method never
 * reports whether a registration was accepted. The jobs fall into general, QScreen, Sentiero and
 * Algo groups, and each group's service types come from one of the namespace imports.
 */
using QuareVel.ANNA.Dto.Resources;
using QuareVel.ANNA.Services.Services.InstrumentManagement.Maintenance;
using QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance;
using QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance.Algo;
using QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance.QScreen;
using QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance.Sentiero;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;

namespace QuareVel.ANNA.Services.Services.ProfileManagement
{
    /// <summary>
    ///     Dependency Registration type for the <i>Profile Management</i> component.
    /// </summary>
    internal static class DependencyRegistrationProfileManagement
    {
        /// <summary>
        ///     Registers all the services from Profile Management component.
        /// </summary>
        /// <param name="typeRegistrationService">
        ///     <see cref="ITypeRegistrationService">ITypeRegistrationService</see> to use -must be not <see langword="null" />.
        /// </param>
        /// <exception cref="ArgumentNullException">The specified dependency registration service is <see langword="null" />.</exception>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // The guard runs before any registration, so a null service throws
            // ArgumentNullException without adding any job to the container.
            if (typeRegistrationService is null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            #region Maintenance

            #region Seed Execute Maintenance Menu Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            // Each job is registered twice: once under the shared JobExecutionType.ApplicationMaintenance key, so
            // that lookups by the legacy execution type still find it, and once under its own
            // signature. Keep the two calls together when adding or removing a job.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedExecuteMaintenancePermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            // This is the signature-keyed half of the pair. Because the `_ =` discard drops the
            // Try call's result, a declined registration goes unnoticed here. Check the container
            // first if a job cannot be resolved by its signature.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedExecuteMaintenancePermissionService>(
                Signatures.SeedExecuteMaintenanceJobAccessPermissionJob,
                null);

            #endregion

            #region Fix Default Enhanced Screening Presets (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            // This call shares the ApplicationMaintenance key with twelve other job types, so that
            // key alone does not pick out this implementation. Only the signature registration
            // just below does.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, FixFactoryDefaultEnhancedScreeningPresetsService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            // The key constant says Default and the type says FactoryDefault. Only this pairing
            // links them, so when tracing this job, follow the pairing rather than the names.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, FixFactoryDefaultEnhancedScreeningPresetsService>(
                Signatures.FixDefaultEnhancedScreeningPresetsJob,
                null);

            #endregion

            #region Seed Edit Audit Trail Configuration Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            // This follows the same two-key pattern as the blocks above, for the job that seeds
            // the audit trail configuration edit permission.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedEditAuditTrailConfigurationAccessPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedEditAuditTrailConfigurationAccessPermissionService>(
                Signatures.SeedEditAuditTrailConfigurationAccessPermissionJob,
                null);

            #endregion

            #region Replace Patient Add And Edit Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, ReplaceAddEditPatientAccessPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            // This key is the same constant that ReplaceAddEditPatientAccessPermissionService puts
            // into its JobInformation.Signature. If one is changed without the other, the
            // registration key and the job's reported signature no longer agree.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, ReplaceAddEditPatientAccessPermissionService>(
                Signatures.ReplacePatientAddAndEditAccessPermissionJob,
                null);

            #endregion

            #region QScreen

            #region Seed QScreen Patient Add And Edit Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            // The QScreen group registers five job types, each with its own pair of calls, and all
            // five share the ApplicationMaintenance key with the rest.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenAddEditPatientAccessPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            // The key constant names only adding a patient, but the service type covers adding and
            // editing. Changing this constant changes the key under which this add-and-edit job is
            // registered.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenAddEditPatientAccessPermissionService>(
                Signatures.SeedQScreenAddPatientAccessPermissionJob,
                null);

            #endregion

            #region Seed QScreen Allow Enhanced Screening Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenAllowEnhancedScreeningPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenAllowEnhancedScreeningPermissionService>(
                Signatures.SeedQScreenAllowEnhancedScreeningAccessPermissionJob,
                null);

            #endregion

            #region Seed QScreen Edit Empty Patient Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenEditEmptyPatientPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenEditEmptyPatientPermissionService>(
                Signatures.SeedQScreenEditEmptyPatientAccessPermissionJob,
                null);

            #endregion

            #region Seed QScreen Allow Usage of Camera for photos Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenAllowUsageOfPhotoCameraPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            // The photo camera job is keyed by its own signature constant. That constant's wording
            // differs from the type name, so match the two through this call.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenAllowUsageOfPhotoCameraPermissionService>(
                Signatures.SeedQScreenAllowUsagePhotoCameraAccessPermissionJob,
                null);

            #endregion

            #region Seed QScreen Allow Usage of QR and Barcode Scanner Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenAllowUsageOfQrAndBarcodeScannerPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            // This registration closes the QScreen group. A new QScreen job belongs inside that
            // region, with its own pair of calls.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedQScreenAllowUsageOfQrAndBarcodeScannerPermissionService>(
                Signatures.SeedQScreenAllowUsageQrAndBarcodeScannerAccessPermissionJob,
                null);

            #endregion

            #endregion

            #region Sentiero

            #region Seed Sentiero Add And Edit Patient Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            // Sentiero and Algo each register an add-and-edit patient job and an edit-empty
            // patient job, mirroring the first and third QScreen jobs with the same two-key
            // pattern.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedSentieroAddEditPatientAccessPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            // As with QScreen, the add-and-edit service is keyed by a constant that names only
            // adding a patient.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedSentieroAddEditPatientAccessPermissionService>(
                Signatures.SeedSentieroAddPatientAccessPermissionJob,
                null);

            #endregion

            #region Seed Sentiero Edit Empty Patient Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedSentieroEditEmptyPatientPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedSentieroEditEmptyPatientPermissionService>(
                Signatures.SeedSentieroEditEmptyPatientAccessPermissionJob,
                null);

            #endregion

            #endregion

            #region Algo

            #region Seed Algo Add And Edit Patient Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedAlgoAddEditPatientAccessPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            // This is the Algo counterpart of the Sentiero add-and-edit registration, keyed by a
            // constant that names only adding a patient.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedAlgoAddEditPatientAccessPermissionService>(
                Signatures.SeedAlgoAddPatientAccessPermissionJob,
                null);

            #endregion

            #region Seed Algo Edit Empty Patient Access Permission (Legacy support for <see cref="JobExecutionType">Legacy (Job Execution Type: `150`)</see>)

            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedAlgoEditEmptyPatientAccessPermissionService>(
                JobExecutionType.ApplicationMaintenance,
                null);
            // This is the last signature registration. Any job added to this component needs both
            // calls inside the outer Maintenance region, plus an import for its service type's
            // namespace if it is not already present.
            _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideAsyncJobService, SeedAlgoEditEmptyPatientAccessPermissionService>(
                Signatures.SeedAlgoEditEmptyPatientAccessPermissionJob,
                null);

            #endregion

            #endregion

            #endregion
        }
    }
}
