/*
 * Migrates profiles from the single add-and-edit-patients access permission to separate add and
 * edit permissions, as a maintenance job. The whole replacement is inherited from
 * ReplaceUserProfileAssociationAccessPermissionService, and this class supplies only what varies:
 * the audit trail signature, the permission to replace, the two permissions that replace it, and
 * the job's description. The constructor passes all thirteen dependencies unchanged to the base
 * and then builds JobInformation. Its Signature is the same key the job is also registered under.
 * RunAsync awaits the base run and returns its result.
 */
using QuareVel.ANNA.Dto.Resources;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.JobManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance
{
    /// <summary>
    ///     Service to support migration from old patient add and edit access permissions to new, granular patient add and edit access permissions.
    /// </summary>
    internal class ReplaceAddEditPatientAccessPermissionService : ReplaceUserProfileAssociationAccessPermissionService
    {
        #region Properties

        /// <inheritdoc />
        protected override Guid AuditTrailJobSignature =>
            AuditTrailSignatures.MaintenanceReplaceApplicationAddEditPatientAccessPermission;

        /// <inheritdoc />
        protected override Guid AccessPermissionIdToReplace =>
            PatientManagementPermissions.AddAndEditPatients;

        /// <inheritdoc />
        protected override IEnumerable<Guid> ReplacedByAccessPermissionIds
        {
            // The getter is an iterator, so each enumeration starts over and yields the same two
            // ids in the same order. It holds no cached collection.
            get
            {
                // One old permission maps to two new ones. A profile that held add-and-edit is
                // meant to end up with both AddPatients and EditPatients.
                yield return PatientManagementPermissions.AddPatients;
                yield return PatientManagementPermissions.EditPatients;
            }
        }

        /// <inheritdoc />
        public override JobInformation JobInformation { get; }

        #endregion

        #region Constructor

        /// <summary>
        ///     Creates a new instance of <see cref="ReplaceAddEditPatientAccessPermissionService"/>.
        /// </summary>
        public ReplaceAddEditPatientAccessPermissionService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddAccessPermissionToProfileService addAccessPermissionToProfileService,
            IDeleteProfileAccessPermissionAssociationService deleteProfileAccessPermissionAssociationService,
            ILoadProfileAccessPermissionAssociationListService loadProfileAccessPermissionAssociationListService,
            IProvideProfileInformationService loadProfileInformationService,
            IProvideAccessPermissionTranslationService getAccessPermissionNameService,
            IReloadAuthenticationInformationService reloadUserAuthenticationService,
            IUserManagementSystemInformationService userInformationService,
            IMessagingContainerManagerService containerManagerService,
            IProvideDateTimeInformation dateTimeInformationService,
            IProvideStringBuilderExtensionsService stringBuilderService,
            IProvideMessageIdInformationService[] messageInformationServices)
            : base(
                logFactoryService,
                dataStoreFactoryService,
                addAccessPermissionToProfileService,
                deleteProfileAccessPermissionAssociationService,
                loadProfileAccessPermissionAssociationListService,
                loadProfileInformationService,
                getAccessPermissionNameService,
                reloadUserAuthenticationService,
                userInformationService,
                containerManagerService,
                dateTimeInformationService,
                stringBuilderService,
                messageInformationServices)
        {
            // JobInformation is built after the base constructor has run, and it takes
            // IsExecutionRequired from the base's IsSeedMissing member. The permission and
            // dependency lists are empty arrays rather than null, so the job declares none of
            // either.
            JobInformation = new JobInformation
            {
                Name = StringResources.ReplaceAddEditPatientAccessPermissionService_JobName,
                Description = StringResources.ReplaceAddEditPatientAccessPermissionService_JobDescription,
                Signature = Signatures.ReplacePatientAddAndEditAccessPermissionJob,
                AccessPermissions = Array.Empty<Guid>(),
                DependencyIds = Array.Empty<Guid>(),
                IsExecutionRequired = IsSeedMissing,
                IsAutomaticExecution = true
            };
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
        {
            #region Get result

            // All migration work happens in the base run. The three overridden properties above
            // are the only points where this class tailors that run.
            var result = await base.RunAsync(cancellationToken);

            #endregion

            #region Return

            // The base result is returned unchanged, so callers see exactly the execution
            // information the base produced, including any failure it reports.
            return result;

            #endregion
        }

        #endregion
    }
}
