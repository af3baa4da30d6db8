/*
 * Sets up the generic seeding workflow for one Sentiero permission. It grants
 * SentieroPermissions.SentieroAddPatients to the profiles obtained from the profile service at
 * construction, but only when a Sentiero or SentieroPlus device is reported. The constructor
 * builds the JobInformation that registers the job for automatic execution, with IsSeedMissing as
 * its requirement check. The RunAsync overload that takes only a token forwards that
 * JobInformation to the base workflow.
 */
using QuareVel.ANNA.Dto.Resources;
using QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery;
using DeviceType = QuareVel.JALROVEX.Model.DeviceManagement.DeviceType;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using DtoModel = QuareVel.ANNA.Dto.ProfileManagement.Maintenance;

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance.Sentiero;

/// <summary>
/// Seeds the "add/edit patient" access permission on profiles, gated on Sentiero devices.
/// </summary>
internal class SeedSentieroAddEditPatientAccessPermissionService
    : SeedNewDeviceAccessPermissionServiceBase, IProvideAsyncJobService
{
    /// <summary>
    /// Built once in the constructor, and the same instance is passed into every run.
    /// </summary>
    public JobInformation JobInformation { get; }

    protected override Guid AuditTrailJobSignature
    {
        // Used as the audit-trail origin of each run's transaction.
        get { return AuditTrailSignatures.MaintenanceSeedQScreenAddEditPatientAccessPermission; }
    }

    /// <summary>
    /// Assigned once in the constructor; Lazy evaluates it on the first run that reads Value, and
    /// later runs reuse that list.
    /// </summary>
    protected override Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }

    protected override IEnumerable<Guid> AccessPermissionIds
    {
        get
        {
            // A new single-item list on each read; the base class copies it to an array in every
            // call.
            return new List<Guid>
            {
                SentieroPermissions.SentieroAddPatients
            };
        }
    }

    /// <summary>
    /// Either device type is enough to pass the device check in the base class.
    /// </summary>
    protected override HashSet<DeviceType> SupportedDeviceTypes { get; } = new HashSet<DeviceType>
    {
        DeviceType.Sentiero,
        DeviceType.SentieroPlus
    };

    /// <summary>
    /// The two summaries are chosen at the end of a run by whether the Failure flag was set.
    /// </summary>
    protected override DtoModel.SeedNewAccessPermissionSummary SeedingSuccessfully
    {
        get { return DtoModel.SeedNewAccessPermissionSummary.SeedQScreenAddPatientSuccessfully; }
    }

    protected override DtoModel.SeedNewAccessPermissionSummary SeedingFailed
    {
        get { return DtoModel.SeedNewAccessPermissionSummary.SeedQScreenAddPatientFailed; }
    }

    public SeedSentieroAddEditPatientAccessPermissionService(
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
        IProvideStringBuilderExtensionsService stringBuilderService,
        IProvideSupportedDeviceTypesService supportedDeviceTypesService)
        : base(logFactoryService, dataStoreFactoryService, loadProfileInformationService, addAccessPermissionToProfileService, verifyIsAccessPermissionGrantedService, getAccessPermissionNameService, reloadUserAuthenticationService, userInformationService, containerManagerService, dateTimeInformationService, stringBuilderService, supportedDeviceTypesService)
    {
        if (loadProfileInformationService == null)
            throw new ArgumentNullException(nameof(loadProfileInformationService));

        // IsExecutionRequired holds a delegate to the virtual IsSeedMissing, so the device-gated
        // override runs when the delegate is invoked, not during construction.
        JobInformation = new JobInformation
        {
            Name = StringResources.SeedSentieroAddPatientPermission_ServiceName,
            Description = StringResources.SeedSentieroAddPatientPermission_ServiceDescription,
            Signature = Signatures.SeedSentieroAddPatientAccessPermissionJob,
            AccessPermissions = Array.Empty<Guid>(),
            DependencyIds = Array.Empty<Guid>(),
            IsExecutionRequired = IsSeedMissing,
            IsAutomaticExecution = true
        };
        // The profiles are read before Lazy is created, so only the list is deferred; Distinct keeps
        // a profile from being seeded twice.
        LazyUserProfileIds = new Lazy<IEnumerable<Guid>>(loadProfileInformationService.GetProfiles().Keys.Distinct().ToList);
    }

    /// <summary>
    /// Entry point for the job interface; it passes the stored JobInformation so the returned
    /// JobExecutionInformation is built around it.
    /// </summary>
    public async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
    {
        return await RunAsync(JobInformation, cancellationToken);
    }
}
