/*
 * Runs a maintenance job that grants a fixed set of access permissions to a list of user profiles
 * inside one data-store transaction, then reloads the current user's authentication information.
 * Subclasses supply the profile IDs, the permission IDs, the audit origin and the two summary
 * values. RunAsync opens an audit-trail session, seeds each profile in turn and records each
 * outcome in a message container. Its finally block commits or rolls back depending on whether the
 * Failure flag was set, then either attaches a summary with the joined permission names or deletes
 * the container. IsSeedMissing decides whether the job needs to run by asking whether the
 * permissions are already granted.
 */
using QuareVel.ANNA.Dto.Resources;
using QuareVel.ANNA.Services.Model;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DtoModel = QuareVel.ANNA.Dto.ProfileManagement.Maintenance;

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance;

/// <summary>
/// Implements the full seeding workflow for a single set of access permissions
/// across all user profiles. Derived classes supply the specific permissions,
/// the profile condition, and the success/failure summary model.
/// </summary>
internal abstract class SeedNewAccessPermissionServiceBase
{
    /// <summary>
    /// Created in the constructor from the log factory under Constants.LoggerName rather than
    /// injected directly.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Resolves the data store whose transaction wraps each RunAsync call.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// Supplies the ID-to-name map of profiles; RunAsync logs and skips any requested ID missing
    /// from it.
    /// </summary>
    private readonly IProvideProfileInformationService _loadProfileInformationService;

    private readonly IAddAccessPermissionToProfileService _addAccessPermissionToProfileService;

    private readonly IVerifyIsAccessPermissionGrantedService _verifyIsAccessPermissionGrantedService;

    private readonly IReloadAuthenticationInformationService _reloadUserAuthenticationService;

    private readonly IUserManagementSystemInformationService _userInformationService;

    private readonly IMessagingContainerManagerService _containerManagerService;

    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    /// <summary>
    /// Maps a permission ID to a display name; when the name is null or whitespace, the ID's text
    /// is used in the name list instead.
    /// </summary>
    private readonly IProvideAccessPermissionTranslationService _getAccessPermissionNameService;

    private readonly IProvideStringBuilderExtensionsService _stringBuilderService;

    /// <summary>
    /// Stored as the Origin of the audit-trail session that starts each run's transaction.
    /// </summary>
    protected abstract Guid AuditTrailJobSignature { get; }

    /// <summary>
    /// Read through Value at the start of each run; a null Lazy or a null Value gives an empty
    /// array, so no profile is seeded but the reload step still runs.
    /// </summary>
    protected abstract Lazy<IEnumerable<Guid>> LazyUserProfileIds { get; }

    /// <summary>
    /// A null set is treated as empty both in RunAsync and in IsSeedMissing, which then reports
    /// NotRequired.
    /// </summary>
    protected abstract IEnumerable<Guid> AccessPermissionIds { get; }

    /// <summary>
    /// Summary attached to the container when a run ends without the Failure flag.
    /// </summary>
    protected abstract DtoModel.SeedNewAccessPermissionSummary SeedingSuccessfully { get; }

    /// <summary>
    /// Summary attached when the Failure flag is set, including failures that come from caught
    /// exceptions.
    /// </summary>
    protected abstract DtoModel.SeedNewAccessPermissionSummary SeedingFailed { get; }

    protected SeedNewAccessPermissionServiceBase(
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
    {
        // The factory is only needed to create the logger at the end of the constructor, so it is
        // checked here but not stored.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService
            ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _loadProfileInformationService = loadProfileInformationService
            ?? throw new ArgumentNullException(nameof(loadProfileInformationService));

        _addAccessPermissionToProfileService = addAccessPermissionToProfileService
            ?? throw new ArgumentNullException(nameof(addAccessPermissionToProfileService));

        _verifyIsAccessPermissionGrantedService = verifyIsAccessPermissionGrantedService
            ?? throw new ArgumentNullException(nameof(verifyIsAccessPermissionGrantedService));

        _getAccessPermissionNameService = getAccessPermissionNameService
            ?? throw new ArgumentNullException(nameof(getAccessPermissionNameService));

        _reloadUserAuthenticationService = reloadUserAuthenticationService
            ?? throw new ArgumentNullException(nameof(reloadUserAuthenticationService));

        _userInformationService = userInformationService
            ?? throw new ArgumentNullException(nameof(userInformationService));

        _containerManagerService = containerManagerService
            ?? throw new ArgumentNullException(nameof(containerManagerService));

        _dateTimeInformationService = dateTimeInformationService
            ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

        _stringBuilderService = stringBuilderService
            ?? throw new ArgumentNullException(nameof(stringBuilderService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Runs the seeding workflow: applies new access permissions to all existing user profiles
    /// and assigns them to the user profile configuration.
    /// </summary>
    public async Task<JobExecutionInformation> RunAsync(JobInformation jobInformation, CancellationToken cancellationToken)
    {
        // The result starts with no flags; only failure paths add Failure, and the finally
        // block reads it to pick commit or rollback.
        JobExecutionInformation jobExecutionResult = new JobExecutionInformation(jobInformation);

        // A new container ID for each run; the finally block either attaches a summary to it or
        // deletes it.
        Guid containerId = Guid.NewGuid();
        IMessagingService<DtoModel.SeedNewAccessPermissionCategory> messagingService = _containerManagerService.CreateMessageContainer<DtoModel.SeedNewAccessPermissionCategory>(containerId);
        // Set only at the end of the reload step; together with the Failure flag it decides
        // whether the container is kept.
        bool isSucceeded = false;

        // Obtained before the try so that the finally block can reach it; if this call throws, the
        // exception leaves the method before any transaction exists.
        IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);
        // Copying to arrays fixes both lists for the whole run, even if the underlying enumerables
        // would yield different items on a second pass.
        Guid[] userProfileIds = LazyUserProfileIds?.Value?.ToArray() ?? Array.Empty<Guid>();
        Guid[] accessPermissionIds = AccessPermissionIds?.ToArray() ?? Array.Empty<Guid>();
        // Filled once and then reused in every message and in the summary; it stays empty if none
        // of the requested profiles exists in the loaded map.
        StringBuilder accessPermissionNames = new StringBuilder();

        try
        {
            // Set the audit session.
            AuditTrailSession auditTrailSession = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailJobSignature,
                Timestamp = _dateTimeInformationService.Now,
                UserId = _userInformationService.AuthenticationUserInformation?.UserId,
                UserLoginName = _userInformationService.AuthenticationUserInformation?.UserLoginName
            };
            // Started inside the try, so an exception here still passes through the catch and
            // reaches Rollback in the finally block.
            dataStoreService.StartTransaction(auditTrailSession);

            // Loaded once per run; each profile ID is checked against this map before seeding.
            Dictionary<Guid, string> profiles = await _loadProfileInformationService.GetProfilesAsync(cancellationToken);

            #region Seed new permissions on existing profiles

            foreach (Guid itemId in userProfileIds)
            {
                if (!profiles.ContainsKey(itemId))
                {
                    _logger.Error($"New permissions should be seed into profile with ID {itemId} but the profile doesn't exist. Skipping to next profile...");
                    continue;
                }

                string profileName = profiles[itemId];

                string separator = ", ";
                // The names are built on the first profile that exists, and later profiles skip
                // this block because the builder is no longer empty. Each permission contributes
                // its translated name or its GUID text, joined through AppendWithSeparator with ",
                // ".
                if (accessPermissionNames.Length == 0)
                {
                    foreach (Guid accessPermissionId in accessPermissionIds)
                    {
                        string accessPermissionName = _getAccessPermissionNameService.GetName(accessPermissionId);
                        if (!string.IsNullOrWhiteSpace(accessPermissionName))
                            _stringBuilderService.AppendWithSeparator(accessPermissionNames, separator, true, new[] { accessPermissionName });
                        else
                            _stringBuilderService.AppendWithSeparator(accessPermissionNames, separator, true, new[] { $"{accessPermissionId}" });
                    }
                }

                // Seeds all permissions into one profile at a time, in the order of
                // userProfileIds.
                var result = await _addAccessPermissionToProfileService.SeedAsync(itemId, accessPermissionIds, cancellationToken);
                // The first failed profile aborts the job; Failure makes the finally block
                // roll back every profile already seeded in this run.
                if (!result.IsOperationSuccessful)
                {
                    messagingService.Add(DtoModel.SeedNewAccessPermissionCategory.SeededNewAccessPermissionFailed, $"{StringResources.UserProfileText} {profileName}: {accessPermissionNames}");
                    jobExecutionResult.Result |= JobExecutionResult.Failure;
                    return jobExecutionResult;
                }

                // Only a ProfileModified result adds a success message; a successful result with
                // any other message ID adds nothing to the container.
                if (result.MessageId == ProfileManagementMessageIds.ProfileModified)
                    messagingService.Add(DtoModel.SeedNewAccessPermissionCategory.SeededNewAccessPermissionSuccessfully, $"{StringResources.UserProfileText} {profileName}: {accessPermissionNames}");
            }

            #endregion

            #region Reassign all the permissions to the loaded user

            {
                // Reached only after every listed profile was seeded without a failure. A failed
                // reload also sets Failure, so the finally block rolls back the seeded profiles as
                // well.
                var result = await _reloadUserAuthenticationService.ReloadAsync(cancellationToken);
                if (!result.IsOperationSuccessful)
                {
                    messagingService.Add(DtoModel.SeedNewAccessPermissionCategory.ReloadCurrentUserInformationFailed);
                    jobExecutionResult.Result |= JobExecutionResult.Failure;
                    return jobExecutionResult;
                }

                messagingService.Add(DtoModel.SeedNewAccessPermissionCategory.ReloadCurrentUserInformationSuccessfully);
                // A completed run is marked Warning, not Failure, so HasJobFailures stays false
                // and the transaction is committed.
                jobExecutionResult.Result |= JobExecutionResult.Warning;
                // Any checks whether the container holds messages; the reload message was added
                // just before this line.
                isSucceeded = messagingService.Any();
            }

            #endregion
        }
        catch (Exception ex)
        {
            // The exception text goes into the container, which the finally block publishes with
            // the failed summary.
            messagingService.Add(DtoModel.SeedNewAccessPermissionCategory.Failure, ex.ToString());
            // Logged in addition to the container message, so the exception also reaches the log.
            _logger.Error(ex, "Failure while seeding a new profile permission.");
            jobExecutionResult.Result |= JobExecutionResult.Failure;
        }
        finally
        {
            // Computed once and used both for the transaction outcome and for the choice of
            // summary.
            bool hasJobFailures = HasJobFailures(jobExecutionResult);
            if (!hasJobFailures)
                dataStoreService.Commit();
            else
                dataStoreService.Rollback();

            // A summary is published when the run reached the end of the reload step or a failure
            // was flagged; otherwise the container is discarded.
            if (isSucceeded || hasJobFailures)
            {
                if (!hasJobFailures)
                    _containerManagerService.SetSummary(containerId, SeedingSuccessfully, accessPermissionNames.ToString(), false);
                else
                    _containerManagerService.SetSummary(containerId, SeedingFailed, accessPermissionNames.ToString(), false);
            }
            else
            {
                _containerManagerService.DeleteMessageContainer(containerId);
            }
        }

        // Reached after the catch or after a completed try; the early returns inside the try hand
        // back the same object once the finally block has run.
        return jobExecutionResult;
    }

    /// <summary>
    /// Returns NotRequired when there is nothing to seed or every permission is already granted.
    /// </summary>
    protected virtual JobRequirementState IsSeedMissing()
    {
        // A fresh copy of the permission IDs; a null or empty set means there is nothing to seed.
        Guid[] accessPermissionIds = AccessPermissionIds?.ToArray() ?? Array.Empty<Guid>();
        if (!accessPermissionIds.Any())
            return JobRequirementState.NotRequired;

        try
        {
            // One call covers the whole array, and a true answer marks the job NotRequired.
            return _verifyIsAccessPermissionGrantedService.IsAccessPermissionGranted(accessPermissionIds)
                ? JobRequirementState.NotRequired
                : JobRequirementState.Required;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while checking is seeding of Execute Maintenance Permissions is required.");

            // A failed check leans toward running the job, so the seeding is attempted rather than
            // skipped.
            return JobRequirementState.Required;
        }
    }

    /// <summary>
    /// Result is nullable, and null counts as no failure, so a run that set no flags is committed.
    /// </summary>
    private bool HasJobFailures(JobExecutionInformation jobExecutionInformation)
    {
        if (jobExecutionInformation == null)
            throw new ArgumentNullException(nameof(jobExecutionInformation));
        if (!jobExecutionInformation.Result.HasValue)
            return false;

        // HasFlag tests a single bit, so a combined Warning | Failure result still counts as a
        // failure.
        return jobExecutionInformation.Result.Value.HasFlag(JobExecutionResult.Failure);
    }
}
