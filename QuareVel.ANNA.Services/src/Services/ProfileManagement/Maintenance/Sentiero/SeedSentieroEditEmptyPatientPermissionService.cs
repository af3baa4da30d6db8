/*
 * Defines a maintenance job that grants the Sentiero permission to edit patients without tests to
 * user profiles, limited to Sentiero devices. The constructor forwards its dependencies to
 * SeedNewDeviceAccessPermissionServiceBase, builds the JobInformation, and sets up a profile-id
 * list that is loaded when first needed. The overrides give the base the Sentiero permission id,
 * device type, audit signature and summary values. RunAsync hands the stored JobInformation and
 * the token to the base RunAsync overload.
 */
#pragma warning disable 465

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance.Sentiero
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
	using global::QuareVel.InstrumentManagement.Model.Platform.Sentiero;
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
	using DeviceType = global::QuareVel.JALROVEX.Model.DeviceManagement.DeviceType;
	using global::QuareVel.AuditTrail.Contracts.Model;
	using JobManagement;
	using JobManagement.Services;

	#endregion

	internal class SeedSentieroEditEmptyPatientPermissionService : SeedNewDeviceAccessPermissionServiceBase, IProvideAsyncJobService
	{
		/// <summary>
		/// DeviceType here resolves through the using alias to the JALROVEX model type, and
		/// Sentiero is the only entry.
		/// </summary>
		protected override HashSet<DeviceType> SupportedDeviceTypes { get; } = 
		[
			DeviceType.Sentiero
		];

		public SeedSentieroEditEmptyPatientPermissionService(
			ILogFactoryService            logFactoryService,
			IProvideDataStoreFactoryService                          dataStoreFactoryService,
			IAddAccessPermissionToProfileService    addAccessPermissionToProfileService,
			IVerifyIsAccessPermissionGrantedService verifyIsAccessPermissionGrantedService,
			IProvideProfileInformationService       loadProfileInformationService,
			IProvideAccessPermissionTranslationService             getAccessPermissionNameService,
			IReloadAuthenticationInformationService reloadUserAuthenticationService,
			IUserManagementSystemInformationService userInformationService,
			IMessagingContainerManagerService       containerManagerService,
			IProvideDateTimeInformation dateTimeInformationService,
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
			// The profile service is not checked here and is used only in the lambda below. The
			// job runs automatically, lists no access permissions or dependencies, and takes
			// IsExecutionRequired from the base's IsSeedMissing member.
			this.JobInformation = new JobInformation()
			{
				Name = StringResources.SeedSentieroEditEmptyPatientPermission_ServiceName,
				Description = StringResources.SeedSentieroEditEmptyPatientPermission_ServiceDescription,
				Signature = Signatures.SeedSentieroEditEmptyPatientAccessPermissionJob,
				AccessPermissions = [],
				DependencyIds = [],
				IsExecutionRequired = this.IsSeedMissing,
				IsAutomaticExecution = true
			};

			// GetProfiles is deferred until the first Value read, when the keys are deduplicated
			// into a cached array. Under Lazy's default mode, an exception thrown on that read is
			// cached and rethrown on every later read.
			this.LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(() => loadProfileInformationService.GetProfiles().Keys.Distinct().ToArray());
		}

		protected override Guid AuditTrailJobSignature
		{
			// Fixed audit trail id for the Sentiero edit-patients-without-tests job.
			get => AuditTrailSignatures.MaintenanceSeedSentieroEditEmptyPatientAccessPermission;

		}

		protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }


		protected override IEnumerable<Guid> AccessPermissionIds
		{
			// Each read returns a new one-element collection with only the Sentiero
			// edit-patients-without-tests permission id.
			get => [SentieroPermissions.SentieroEditPatientWithoutTests];
		}


		/// <summary>
		/// Summary for a successful run; the property below holds the failure value.
		/// </summary>
		protected override SeedNewAccessPermissionSummary SeedingSuccessfully { get => SeedNewAccessPermissionSummary.SeedSentieroEditPatientsWithoutTestsSuccessfully; }


		protected override SeedNewAccessPermissionSummary SeedingFailed { get => SeedNewAccessPermissionSummary.SeedSentieroEditPatientsWithoutTestsFailed; }


		#region Implementation of IProvideAsyncJobService


		public JobInformation JobInformation { get; }

		/// <summary>
		/// Forwards the stored JobInformation and the token to the base overload and returns its
		/// result unchanged.
		/// </summary>
		public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
		{
			return await this.RunAsync(this.JobInformation, cancellationToken);
		}


		#endregion
	}
}
