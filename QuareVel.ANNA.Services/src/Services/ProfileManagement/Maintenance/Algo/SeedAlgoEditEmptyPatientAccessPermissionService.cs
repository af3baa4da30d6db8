/*
 * Defines a maintenance job that seeds the Algo7i permission to edit patients without tests into
 * user profiles, leaving the seeding itself to SeedNewDeviceAccessPermissionServiceBase. The class
 * supplies the base with the device type, the permission, the profile IDs, the audit trail
 * signature and the success and failure summary values. The constructor describes the job for
 * automatic execution with IsSeedMissing as its execution-required check. RunAsync forwards that
 * description to the base's run method. Apart from its signature, permission and summaries, it
 * matches the add-patients seeding job, including name, description and audit trail signature.
 */
using System.Collections.Generic;
using System.Linq;
using QuareVel.JobManagement;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.ANNA.Dto.Resources;
using QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.JobManagement.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance.Algo
{
    internal class SeedAlgoEditEmptyPatientAccessPermissionService : SeedNewDeviceAccessPermissionServiceBase, IProvideAsyncJobService
    {
        /// <summary>
        /// Only Algo7I is listed, limiting this job to that device type.
        /// </summary>
        protected override HashSet<DeviceType> SupportedDeviceTypes { get; } = new HashSet<DeviceType>
        {
            DeviceType.Algo7I
        };

        public SeedAlgoEditEmptyPatientAccessPermissionService(ILogFactoryService logFactoryService,
                                                               IProvideDataStoreFactoryService dataStoreFactoryService,
                                                               IAddAccessPermissionToProfileService addAccessPermissionToProfileService,
                                                               IVerifyIsAccessPermissionGrantedService verifyIsAccessPermissionGrantedService,
                                                               IProvideProfileInformationService loadProfileInformationService,
                                                               IProvideAccessPermissionTranslationService getAccessPermissionNameService,
                                                               IReloadAuthenticationInformationService reloadUserAuthenticationService,
                                                               IUserManagementSystemInformationService userInformationService,
                                                               IMessagingContainerManagerService containerManagerService,
                                                               IProvideDateTimeInformation dateTimeInformationService,
                                                               IProvideStringBuilderExtensionsService stringBuilderService,
                                                               IProvideSupportedDeviceTypesService supportedDeviceTypesService)
                : base(logFactoryService, dataStoreFactoryService, loadProfileInformationService, addAccessPermissionToProfileService, verifyIsAccessPermissionGrantedService,
                       getAccessPermissionNameService, reloadUserAuthenticationService, userInformationService, containerManagerService,
                        dateTimeInformationService, stringBuilderService, supportedDeviceTypesService)
        {
            // Name and Description reuse the add-patient resources, so Signature is the only field
            // that tells this job's description apart from the add-patients job. The empty arrays
            // give it no access permissions and no dependencies, and IsSeedMissing from the base
            // decides whether it must run.
            JobInformation = new JobInformation
            {
                Name = StringResources.SeedAlgoAddPatientPermission_ServiceName,
                Description = StringResources.SeedAlgoAddPatientPermission_ServiceDescription,
                Signature = Signatures.SeedAlgoEditEmptyPatientAccessPermissionJob,
                AccessPermissions = Array.Empty<Guid>(),
                DependencyIds = Array.Empty<Guid>(),
                IsExecutionRequired = IsSeedMissing,
                IsAutomaticExecution = true
            };

            // The profiles are read eagerly here and frozen for the life of this instance. Lazy only
            // builds the distinct list from them.
            LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(loadProfileInformationService.GetProfiles().Keys.Distinct().ToList);
        }

        /// <summary>
        /// Shared with the add-patients job, which reports under this same audit trail signature.
        /// </summary>
        protected override Guid AuditTrailJobSignature => AuditTrailSignatures.MaintenanceSeedAlgoAddEditPatientAccessPermission;
        /// <summary>
        /// Get-only override, set once by the constructor from the profiles read there.
        /// </summary>
        protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }
        /// <summary>
        /// Built anew on each read, holding the one permission for editing patients without tests.
        /// </summary>
        protected override IEnumerable<Guid> AccessPermissionIds => new List<Guid>
        {
            Algo7iPermissions.Algo7iEditPatientWithoutTests
        };

        /// <summary>
        /// Outcome values for the base to report, specific to editing patients without tests.
        /// </summary>
        protected override SeedNewAccessPermissionSummary SeedingSuccessfully => SeedNewAccessPermissionSummary.SeedAlgoEditPatientsWithoutTestsSuccessfully;

        /// <summary>
        /// Paired with the success value above; the base gets both and reports one of them for the
        /// outcome.
        /// </summary>
        protected override SeedNewAccessPermissionSummary SeedingFailed => SeedNewAccessPermissionSummary.SeedAlgoEditPatientsWithoutTestsFailed;

        /// <summary>
        /// Public so that the job contract can expose the description built in the constructor.
        /// </summary>
        public JobInformation JobInformation { get; }

        /// <summary>
        /// Forwards to the base overload with this job's description and the caller's token, which
        /// is how the job contract's RunAsync is met.
        /// </summary>
        public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
        {
            return await RunAsync(JobInformation, cancellationToken);
        }
    }
}
