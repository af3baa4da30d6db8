/*
 * Defines a maintenance job that grants the QScreen photo-camera permission to user profiles,
 * restricted to QScreen devices. The constructor passes its dependencies to
 * SeedNewDeviceAccessPermissionServiceBase, builds the JobInformation, and reads the profile ids
 * from the profile service straight away. The overrides tell the base which permission, device
 * type, audit signature and summary values belong to this job. RunAsync adapts the
 * IProvideAsyncJobService signature by passing the stored JobInformation to the base RunAsync
 * overload.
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

	internal class SeedQScreenAllowUsageOfPhotoCameraPermissionService : SeedNewDeviceAccessPermissionServiceBase, IProvideAsyncJobService
	{
		/// <summary>
		/// A single-entry set, so only QScreen devices are covered by this seeding.
		/// </summary>
		protected override HashSet<DeviceType> SupportedDeviceTypes { get; } =
		[
			DeviceType.QScreen
		];

		public SeedQScreenAllowUsageOfPhotoCameraPermissionService(
            ILogFactoryService                      logFactoryService,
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
			// This runs after the base constructor has already received the same argument. It
			// reports a null service as ArgumentNullException instead of letting the GetProfiles
			// call below fail.
			if (loadProfileInformationService == null) throw new ArgumentNullException(nameof(loadProfileInformationService));

			// Describes the job: automatic execution, no access permissions or dependencies
			// listed, and IsExecutionRequired taken from the base's IsSeedMissing member.
			this.JobInformation = new JobInformation()
			{
				Name = StringResources.SeedQScreenUsePhotoCameraPermission_ServiceName,
				Description = StringResources.SeedQScreen_UsePhotoCameraPermission_ServiceDescription,
				Signature = Signatures.SeedQScreenAllowUsagePhotoCameraAccessPermissionJob,
				AccessPermissions = [],
				DependencyIds = [],
				IsExecutionRequired = this.IsSeedMissing,
				IsAutomaticExecution = true
			};

			// GetProfiles executes during construction; Lazy only builds the distinct list from its
			// result. The id list is a snapshot, and profiles created after that point are
			// not seeded.
			this.LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(loadProfileInformationService.GetProfiles().Keys.Distinct().ToList);
		}

		protected override Guid AuditTrailJobSignature
		{
			// Fixed audit trail id for the photo-camera seeding job.
			get => AuditTrailSignatures.MaintenanceSeedQScreenQScreenUsePhotoCameraAccessPermission;
		}

		protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }


		protected override IEnumerable<Guid> AccessPermissionIds
		{
			// Returns a fresh one-element collection on every read, containing only the
			// photo-camera permission id.
			get => [QScreenPermissions.QScreenUsePhotoCamera];
		}


		/// <summary>
		/// Success summary for this job; SeedingFailed below holds the failure counterpart.
		/// </summary>
		protected override SeedNewAccessPermissionSummary SeedingSuccessfully { get => SeedNewAccessPermissionSummary.QScreenSeedAllowUsageOfPhotoCameraSuccessfully; }


		protected override SeedNewAccessPermissionSummary SeedingFailed { get => SeedNewAccessPermissionSummary.QScreenSeedAllowUsageOfPhotoCameraFailed; }


		#region Implementation of IProvideAsyncJobService


		public JobInformation JobInformation { get; }

		/// <summary>
		/// Passes this instance's JobInformation to the base overload and returns whatever that
		/// call yields; the token is forwarded unchanged.
		/// </summary>
		public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
		{
			return await this.RunAsync(this.JobInformation, cancellationToken);
		}


		#endregion
	}
}
