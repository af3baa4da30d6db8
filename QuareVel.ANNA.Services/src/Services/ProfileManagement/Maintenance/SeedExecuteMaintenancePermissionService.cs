/*
 * Configures a background job that seeds the RunMaintenanceJobs access permission into the
 * administrative profile. It follows the same pattern as the other seeding jobs on
 * SeedNewAccessPermissionServiceBase. The constructor forwards every dependency to the base class
 * and builds the job description. The overridden properties supply the permission, the profile,
 * the audit signature and the two summary values. RunAsync hands its JobInformation to the base
 * implementation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.ANNA.Dto.Resources;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance;

/// <summary>
/// Adds no dependencies or logic of its own; its behavior is fixed by the values it overrides.
/// </summary>
internal class SeedExecuteMaintenancePermissionService : SeedNewAccessPermissionServiceBase, IProvideAsyncJobService
{
    #region Constructors

    /// <summary>
    /// Every parameter is passed straight to the base constructor. The argument order there differs
    /// from this signature's order.
    /// </summary>
    public SeedExecuteMaintenancePermissionService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,

        IProvideProfileInformationService loadProfileInformationService,

        IAddAccessPermissionToProfileService addAccessPermissionToProfileService,
        IVerifyIsAccessPermissionGrantedService verifyIsAccessPermissionGrantedService,

        IProvideAccessPermissionTranslationService getAccessPermissionNameService,

        IReloadAuthenticationInformationService reloadUserAuthenticationService,
        IUserManagementSystemInformationService userInformationService,

        IMessagingContainerManagerService containerManagerService,
        IProvideDateTimeInformation dateTimeInformationService,
        IProvideStringBuilderExtensionsService stringBuilderService)
        : base(logFactoryService, dataStoreFactoryService, loadProfileInformationService, addAccessPermissionToProfileService, verifyIsAccessPermissionGrantedService, getAccessPermissionNameService, reloadUserAuthenticationService, userInformationService, containerManagerService, dateTimeInformationService, stringBuilderService)
    {
        // IsExecutionRequired points to the base class's IsSeedMissing method, and automatic
        // execution is enabled. The job lists no access permissions and no dependencies.
        JobInformation = new JobInformation
        {
            Name = StringResources.SeedExecuteMaintenacePermission_ServiceName,
            Description = StringResources.SeedExecuteMaintenacePermission_ServiceDescription,

            Signature = Signatures.SeedExecuteMaintenanceJobAccessPermissionJob,
            AccessPermissions = Array.Empty<Guid>(),
            DependencyIds = Array.Empty<Guid>(),
            IsExecutionRequired = IsSeedMissing,
            IsAutomaticExecution = true
        };

        // Deferred creation of a single-item list holding only the administrative profile id; it
        // is created once, on first use.
        LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(() => new List<Guid>
        {
            Signatures.AdministrativeProfileId
        });
    }

    #endregion
    #region Properties

    /// <summary>
    /// Audit signature recorded as the origin of the changes this job makes.
    /// </summary>
    protected override Guid AuditTrailJobSignature => AuditTrailSignatures.MaintenanceSeedNewJobMaintenancePermission;
    protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }
    /// <summary>
    /// A new single-item list is returned on each access.
    /// </summary>
    protected override IEnumerable<Guid> AccessPermissionIds => new List<Guid>
        {
            JobManagement.JobManagementPermissions.RunMaintenanceJobs,
        };
    /// <summary>
    /// Summary values that the base class chooses between for a successful or a failed run.
    /// </summary>
    protected override SeedNewAccessPermissionSummary SeedingSuccessfully => SeedNewAccessPermissionSummary.SeedRunMaintenanceJobsSuccessfully;
    protected override SeedNewAccessPermissionSummary SeedingFailed => SeedNewAccessPermissionSummary.SeedRunMaintenanceJobsFailed;

    #endregion
    #region IProvideAsyncJobService Implementation

    /// <summary>
    /// Information about job
    /// </summary>
    public JobInformation JobInformation { get; }

    /// <summary>
    /// Runs the maintenance job permission seeding job
    /// </summary>
    public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
    {
        // Delegates to the base implementation with this job's JobInformation.
        return await RunAsync(JobInformation, cancellationToken);
    }

    #endregion
}
