/*
 * Defines a maintenance job that seeds the Algo7i add-patients access permission into user
 * profiles, with the seeding itself done by SeedNewDeviceAccessPermissionServiceBase. The class
 * hands the base its settings: the supported device type, the permission to add, the profile IDs,
 * the audit trail signature and the summary values for success and failure. Its constructor builds
 * the job description, naming IsSeedMissing as the check for whether the job must run and marking
 * it for automatic execution. RunAsync passes that description to the base's run method, which is
 * where control goes when the job is executed.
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
    internal class SeedAlgoAddEditPatientAccessPermissionService : SeedNewDeviceAccessPermissionServiceBase, IProvideAsyncJobService
    {
        /// <summary>
        /// Holds only Algo7I, so this job concerns that device type alone.
        /// </summary>
        protected override HashSet<DeviceType> SupportedDeviceTypes { get; } = new HashSet<DeviceType>
        {
            DeviceType.Algo7I
        };

        public SeedAlgoAddEditPatientAccessPermissionService(ILogFactoryService logFactoryService,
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
            // Built after the base constructor has run, so the base member IsSeedMissing can be
            // named here. The job gets empty access permission and dependency lists, and its
            // Signature identifies it among jobs.
            JobInformation = new JobInformation
            {
                Name = StringResources.SeedAlgoAddPatientPermission_ServiceName,
                Description = StringResources.SeedAlgoAddPatientPermission_ServiceDescription,
                Signature = Signatures.SeedAlgoAddPatientAccessPermissionJob,
                AccessPermissions = Array.Empty<Guid>(),
                DependencyIds = Array.Empty<Guid>(),
                IsExecutionRequired = IsSeedMissing,
                IsAutomaticExecution = true
            };

            // The profile query runs here, once, in the constructor, and the Lazy builds the
            // distinct list from its result. Profiles created after this service is built do not
            // join this run.
            LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(loadProfileInformationService.GetProfiles().Keys.Distinct().ToList);
        }

        /// <summary>
        /// The edit-without-tests seeding job returns this same value, so both jobs write under one
        /// audit trail job signature.
        /// </summary>
        protected override Guid AuditTrailJobSignature => AuditTrailSignatures.MaintenanceSeedAlgoAddEditPatientAccessPermission;
        /// <summary>
        /// Get-only override, assigned once in the constructor.
        /// </summary>
        protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }
        /// <summary>
        /// A new list holding the one add-patients permission is built on each read.
        /// </summary>
        protected override IEnumerable<Guid> AccessPermissionIds => new List<Guid>
        {
            Algo7iPermissions.Algo7iAddPatients
        };

        /// <summary>
        /// Outcome values the base gets for reporting this job, one for success and one for
        /// failure.
        /// </summary>
        protected override SeedNewAccessPermissionSummary SeedingSuccessfully => SeedNewAccessPermissionSummary.SeedAlgoAddPatientSuccessfully;

        protected override SeedNewAccessPermissionSummary SeedingFailed => SeedNewAccessPermissionSummary.SeedAlgoAddPatientFailed;

        /// <summary>
        /// Public so that the job contract can expose the description built in the constructor.
        /// </summary>
        public JobInformation JobInformation { get; }

        /// <summary>
        /// Satisfies the async job contract by forwarding to the base overload with this job's
        /// information; the token is passed on unchanged.
        /// </summary>
        public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
        {
            return await RunAsync(JobInformation, cancellationToken);
        }
    }
}
