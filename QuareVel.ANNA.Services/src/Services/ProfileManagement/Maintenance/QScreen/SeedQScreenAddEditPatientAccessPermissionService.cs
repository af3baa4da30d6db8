/*
 * Defines a maintenance job that grants the QScreen add-patients access permission to user
 * profiles, limited to QScreen devices. The constructor passes all of its dependencies to
 * SeedNewDeviceAccessPermissionServiceBase, builds the JobInformation that describes the job, and
 * takes the profile ids from the profile service. The overrides supply the base with the
 * permission id, device type, audit signature and the two summary values. RunAsync, from
 * IProvideAsyncJobService, passes the stored JobInformation to the base RunAsync overload.
 * JobInformation has no setter, so it is always set before any run.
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

	internal class SeedQScreenAddEditPatientAccessPermissionService : SeedNewDeviceAccessPermissionServiceBase, IProvideAsyncJobService
	{
		/// <summary>
		/// Limits the seeding to one device type, QScreen; the set is created once per instance.
		/// </summary>
		protected override HashSet<DeviceType> SupportedDeviceTypes { get; } =
		[
			DeviceType.QScreen
		];

		public SeedQScreenAddEditPatientAccessPermissionService(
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
			// The base constructor has already received this argument when this check runs. The
			// check turns a null into ArgumentNullException before the GetProfiles call below
			// would dereference it.
			if (loadProfileInformationService == null) throw new ArgumentNullException(nameof(loadProfileInformationService));

			// Job metadata, with empty AccessPermissions and DependencyIds and automatic execution
			// switched on. IsExecutionRequired comes from the base's IsSeedMissing member, and
			// this object is the one RunAsync later hands to the base.
			this.JobInformation = new JobInformation()
			{
				Name = StringResources.SeedQScreenAddPatientPermission_ServiceName,
				Description = StringResources.SeedQScreenAddPatientPermission_ServiceDescription,
				Signature = Signatures.SeedQScreenAddPatientAccessPermissionJob,
				AccessPermissions = [],
				DependencyIds = [],
				IsExecutionRequired = this.IsSeedMissing,
				IsAutomaticExecution = true
			};

			// GetProfiles runs now, during construction, and Lazy only builds the distinct list from
			// its result. Profiles created afterwards are not included, and any exception from
			// GetProfiles surfaces when the service is built.
			this.LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(loadProfileInformationService.GetProfiles().Keys.Distinct().ToList);
		}

		protected override Guid AuditTrailJobSignature
		{
			get => AuditTrailSignatures.MaintenanceSeedQScreenAddEditPatientAccessPermission;

		}

		protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }



		/// <summary>
		/// Each read builds a new one-element collection holding only the QScreen add-patients
		/// permission id.
		/// </summary>
		protected override IEnumerable<Guid> AccessPermissionIds
		{
			get => [QScreenPermissions.QScreenAddPatients];
		}


		/// <summary>
		/// Fixed summary value for this job's success; SeedingFailed below is its counterpart for
		/// failure.
		/// </summary>
		protected override SeedNewAccessPermissionSummary SeedingSuccessfully { get => SeedNewAccessPermissionSummary.SeedQScreenAddPatientSuccessfully; }


		protected override SeedNewAccessPermissionSummary SeedingFailed { get => SeedNewAccessPermissionSummary.SeedQScreenAddPatientFailed; }


		#region Implementation of IProvideAsyncJobService


		public JobInformation JobInformation { get; }

		/// <summary>
		/// Meets the interface's signature by passing this instance's JobInformation to the base
		/// overload. The cancellation token goes through unchanged, and the base result is returned
		/// as is.
		/// </summary>
		public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
		{
			return await this.RunAsync(this.JobInformation, cancellationToken);
		}


		#endregion
	}
}
