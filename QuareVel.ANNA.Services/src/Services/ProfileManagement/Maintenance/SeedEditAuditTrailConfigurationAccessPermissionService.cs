/*
 * Configures a background job that seeds the EditAuditTrailConfiguration access permission into
 * the administrative profile. The class sets the job's name, description, signature and execution
 * check. It overrides base properties that supply the profile list, the permission list, the audit
 * signature and the two summary values. The actual work is delegated to the base class through
 * RunAsync(JobInformation, cancellationToken).
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.ANNA.Dto.Resources;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrailManagement;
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
/// Implements IProvideAsyncJobService directly and takes the job logic from
/// SeedNewAccessPermissionServiceBase.
/// </summary>
internal class SeedEditAuditTrailConfigurationAccessPermissionService : SeedNewAccessPermissionServiceBase, IProvideAsyncJobService
{
    #region Constructors

    /// <summary>
    /// Takes no dependencies of its own; every parameter is forwarded to the base constructor, some
    /// in a different order from this signature.
    /// </summary>
    public SeedEditAuditTrailConfigurationAccessPermissionService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,

        IAddAccessPermissionToProfileService addAccessPermissionToProfileService,
        IVerifyIsAccessPermissionGrantedService verifyIsAccessPermissionGrantedService,

        IProvideProfileInformationService loadProfileInformationService,
        IProvideAccessPermissionTranslationService getAccessPermissionNameService,

        IReloadAuthenticationInformationService reloadUserAuthenticationService,
        IUserManagementSystemInformationService userInformationService,

        IMessagingContainerManagerService containerManagerService,
        IProvideDateTimeInformation dateTimeInformationService,
        IProvideStringBuilderExtensionsService stringBuilderService) 
        : base(logFactoryService, dataStoreFactoryService, loadProfileInformationService, addAccessPermissionToProfileService, verifyIsAccessPermissionGrantedService, getAccessPermissionNameService, reloadUserAuthenticationService, userInformationService, containerManagerService, dateTimeInformationService, stringBuilderService)
    {
        // Built once in the constructor. IsExecutionRequired is bound to the base class's
        // IsSeedMissing method, and IsAutomaticExecution is true. The job declares no access
        // permissions and no dependencies.
        JobInformation = new JobInformation
        {
            Name = StringResources.SeedEditAuditTrailConfigurationService_ServiceName,
            Description = StringResources.SeedEditAuditTrailConfigurationService_ServiceDescription,

            Signature = Signatures.SeedEditAuditTrailConfigurationAccessPermissionJob,
            AccessPermissions = Array.Empty<Guid>(),
            DependencyIds = Array.Empty<Guid>(),
            IsExecutionRequired = IsSeedMissing,
            IsAutomaticExecution = true
        };

        // The profile list wraps a single fixed administrative profile id.
        LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(() => new List<Guid>
        {
            Signatures.AdministrativeProfileId
        });
    }

    #endregion
    #region Properties

    /// <summary>
    /// Identifies this job as the origin of its audit trail entries.
    /// </summary>
    protected override Guid AuditTrailJobSignature => AuditTrailSignatures.MaintenanceEditAuditTrailConfigurationPermission;
    /// <summary>
    /// Assigned only in the constructor, so the profile list is created on first use and then
    /// reused.
    /// </summary>
    protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }
    /// <summary>
    /// A new single-item list is built on every access.
    /// </summary>
    protected override IEnumerable<Guid> AccessPermissionIds => new List<Guid>
    {
        AuditTrailPermissions.EditAuditTrailConfiguration
    };
    /// <summary>
    /// The pair of summary values handed to the base class for a successful or a failed run.
    /// </summary>
    protected override SeedNewAccessPermissionSummary SeedingSuccessfully => SeedNewAccessPermissionSummary.SeedEditAuditTrailConfigurationSuccessfully;
    protected override SeedNewAccessPermissionSummary SeedingFailed => SeedNewAccessPermissionSummary.SeedEditAuditTrailConfigurationFailed;

    #endregion
    #region IProvideAsyncJobService Implementation

    /// <summary>
    /// Information about job
    /// </summary>
    public JobInformation JobInformation { get; }

    /// <summary>
    /// Runs the edit audit trail configuration permission seeding job
    /// </summary>
    public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
    {
        // Passes this job's own JobInformation to the base implementation and returns its result
        // unchanged.
        return await RunAsync(JobInformation, cancellationToken);
    }

    #endregion
}
