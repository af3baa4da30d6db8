/*
 * Defines a maintenance job that grants the QScreen permission to edit patients without tests to
 * user profiles, limited to QScreen devices. The constructor forwards its dependencies to
 * SeedNewDeviceAccessPermissionServiceBase, builds the JobInformation, and sets up a profile-id
 * list that is loaded on demand. The overrides supply the base with the permission id, device
 * type, audit signature and summaries. RunAsync passes the stored JobInformation and the token to
 * the base RunAsync overload.
 */
#pragma warning disable 465

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance.QScreen
{
	#region Using Directives

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using Calendar.Contracts.Services;
	using DataStore.Contracts;
	using DataStore.Contracts.Services;
	using Extensions.Contracts.Services;
	using global::QuareVel.InstrumentManagement.Model.Platform.QScreen;
	using Logger.Contracts;
	using Logger.Contracts.Services;
	using Messaging.Contracts.Services;
	using global::QuareVel.ProfileManagement.Contracts.Services;
	using global::QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
	using UserManagement.Contracts.Services;
	using UserManagement.Contracts.Services.Authentication;
	using ANNA.Dto;
	using ANNA.Dto.ProfileManagement.Maintenance;
	using ANNA.Dto.Resources;
	using ANNA.Services.Contracts;
	using JALROVEX.Model.DeviceManagement;
	using JALROVEX.Services.Contracts.DeviceManagement.Discovery;
	using global::QuareVel.AuditTrail.Contracts.Model;
	using JobManagement;
	using JobManagement.Services;

	#endregion

	internal class SeedQScreenEditEmptyPatientPermissionService : SeedNewDeviceAccessPermissionServiceBase, IProvideAsyncJobService
	{
		/// <summary>
		/// QScreen is the only device type in the set, so it alone is covered.
		/// </summary>
		protected override HashSet<DeviceType> SupportedDeviceTypes { get; } =
		[
			DeviceType.QScreen
		];


		public SeedQScreenEditEmptyPatientPermissionService(
			ILogFactoryService            logFactoryService,
			IProvideDataStoreFactoryService                          dataStoreFactoryService,
			IAddAccessPermissionToProfileService    addAccessPermissionToProfileService,
			IVerifyIsAccessPermissionGrantedService verifyIsAccessPermissionGrantedService,
			IProvideProfileInformationService       loadProfileInformationService,
			IProvideAccessPermissionTranslationService             getAccessPermissionNameService,
			IReloadAuthenticationInformationService reloadUserAuthenticationService,
			IUserManagementSystemInformationService userInformationService,
			IMessagingContainerManagerService       containerManagerService,
			IProvideDateTimeInformation             dateTimeInformationService,
			IProvideStringBuilderExtensionsService  stringBuilderService,
			IProvideSupportedDeviceTypesService     supportedDeviceTypesService
		)
			: base(logFactoryService, 
            dataStoreFactoryService, 
            loadProfileInformationService,
            addAccessPermissionToProfileService,
            verifyIsAccessPermissionGrantedService,
            getAccessPermissionNameService,
            reloadUserAuthenticationService,
            userInformationService,
            containerManagerService,
            dateTimeInformationService,
            stringBuilderService,
            supportedDeviceTypesService)
		{
			// No null check is made here, and the profile service is used only inside the lambda
			// below. The metadata has automatic execution, empty AccessPermissions and
			// DependencyIds, and IsExecutionRequired from the base's IsSeedMissing member.
			this.JobInformation = new JobInformation()
			{
				Name = StringResources.SeedQScreenEditEmptyPatientPermission_ServiceName,
				Description = StringResources.SeedQScreenEditEmptyPatientPermission_ServiceDescription,
				Signature = Signatures.SeedQScreenEditEmptyPatientAccessPermissionJob,
				AccessPermissions = [],
				DependencyIds = [],
				IsExecutionRequired = this.IsSeedMissing,
				IsAutomaticExecution = true
			};

			// Because this is a lambda, GetProfiles is not called until Value is first read. Its
			// keys are then deduplicated into an array that Lazy caches. With Lazy's default mode,
			// an exception from that first read is cached and rethrown on later reads.
			this.LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(() => loadProfileInformationService.GetProfiles().Keys.Distinct().ToArray());
		}

		protected override Guid AuditTrailJobSignature
		{
			// Fixed audit trail id for the edit-patients-without-tests seeding job.
			get => AuditTrailSignatures.MaintenanceSeedQScreenEditEmptyPatientAccessPermission;

		}

		protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }


		protected override IEnumerable<Guid> AccessPermissionIds
		{
			// Each read yields a new one-element collection with only the QScreen
			// edit-patients-without-tests permission id.
			get => [QScreenPermissions.QScreenEditPatientWithoutTests];
		}


		/// <summary>
		/// Summary value reported on success; SeedingFailed below is the failure counterpart.
		/// </summary>
		protected override SeedNewAccessPermissionSummary SeedingSuccessfully { get => SeedNewAccessPermissionSummary.SeedQScreenEditPatientsWithoutTestsSuccessfully; }


		protected override SeedNewAccessPermissionSummary SeedingFailed { get => SeedNewAccessPermissionSummary.SeedQScreenEditPatientsWithoutTestsFailed; }


		#region Implementation of IProvideAsyncJobService


		public JobInformation JobInformation { get; }

		/// <summary>
		/// Passes the stored JobInformation to the base overload so callers need supply only a
		/// token; the result is returned unchanged.
		/// </summary>
		public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
		{
			return await this.RunAsync(this.JobInformation, cancellationToken);
		}


		#endregion
	}
}
