/*
 * Defines a maintenance job that grants the QScreen enhanced-screening permission, for QScreen
 * devices only, to a single profile: the administrative one. The constructor passes its
 * dependencies to SeedNewDeviceAccessPermissionServiceBase, builds the JobInformation that
 * describes the job, and fixes the profile list. The overrides give the base the permission id,
 * device type, audit signature and summary values. RunAsync forwards the stored JobInformation and
 * the token to the base RunAsync overload.
 */
#pragma warning disable 465

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance.QScreen
{
	#region Using Directives

	using System;
	using System.Collections;
	using System.Collections.Generic;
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
	using ANNA.Dto;
	using ANNA.Dto.ProfileManagement.Maintenance;
	using ANNA.Dto.Resources;
	using ANNA.Services.Contracts;
	using UserManagement.Contracts.Services;
	using UserManagement.Contracts.Services.Authentication;
	using JALROVEX.Model.DeviceManagement;
	using JALROVEX.Services.Contracts.DeviceManagement.Discovery;
	using global::QuareVel.AuditTrail.Contracts.Model;
	using JobManagement;
	using JobManagement.Services;

	#endregion

	internal class SeedQScreenAllowEnhancedScreeningPermissionService : SeedNewDeviceAccessPermissionServiceBase, IProvideAsyncJobService
	{
		/// <summary>
		/// Only QScreen is listed, so this seeding applies to that device type alone.
		/// </summary>
		protected override HashSet<DeviceType> SupportedDeviceTypes { get; } =
		[
			DeviceType.QScreen
		];

		public SeedQScreenAllowEnhancedScreeningPermissionService(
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
			// The profile service is only handed to the base in this constructor and is not
			// checked here. JobInformation keeps empty AccessPermissions and DependencyIds and
			// takes IsExecutionRequired from the base's IsSeedMissing member.
			this.JobInformation = new JobInformation()
			{
				Name = StringResources.SeedAllowEnhancedScreeningPermission_ServiceName,
				Description = StringResources.SeedAllowEnhancedScreeningPermission_ServiceDescription,
				Signature = Signatures.SeedQScreenAllowEnhancedScreeningAccessPermissionJob,
				AccessPermissions = [],
				DependencyIds = [],
				IsExecutionRequired = this.IsSeedMissing,
				IsAutomaticExecution = true
			};

			// Unlike the sibling QScreen jobs, this one does not read all profiles. The lazy list
			// always holds exactly one id, Signatures.AdministrativeProfileId, so only that
			// profile is ever targeted.
			this.LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(() => [Signatures.AdministrativeProfileId]);
		}

		protected override Guid AuditTrailJobSignature
		{
			// Audit trail id fixed for this enhanced-screening job.
			get => AuditTrailSignatures.MaintenanceSeedAllowEnhancedScreeningPermission;

		}

		protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }



		protected override IEnumerable<Guid> AccessPermissionIds
		{
			// A new one-element collection on each read, holding only the enhanced-screening
			// permission id.
			get => [QScreenPermissions.QScreenAllowEnhancedScreening];
		}


		/// <summary>
		/// Summary value for a successful run; SeedingFailed below is the matching value for
		/// failure.
		/// </summary>
		protected override SeedNewAccessPermissionSummary SeedingSuccessfully { get => SeedNewAccessPermissionSummary.SeedQScreenAllowEnhancedScreeningSuccessfully; }


		protected override SeedNewAccessPermissionSummary SeedingFailed { get => SeedNewAccessPermissionSummary.SeedQScreenAllowEnhancedScreeningFailed; }


		#region Implementation of IProvideAsyncJobService


		public JobInformation JobInformation { get; }

		/// <summary>
		/// Supplies the stored JobInformation to the base overload, so callers of the interface
		/// need pass only a token; the base result is returned unchanged.
		/// </summary>
		public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
		{
			return await this.RunAsync(this.JobInformation, cancellationToken);
		}


		#endregion
	}
}
