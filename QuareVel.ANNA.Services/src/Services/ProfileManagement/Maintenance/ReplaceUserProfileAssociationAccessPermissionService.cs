/*
 * Replaces one access permission with a set of new ones across user profiles, as a background job.
 * A subclass supplies the permission to replace, its replacements and the audit signature.
 * RunAsync opens one audit-trailed transaction on the patient data store. For every profile whose
 * association with the old permission is flagged true, it seeds the new permissions and deletes
 * the old association, then reloads the current user's authentication information. Outcomes are
 * collected as messages in a container keyed by a per-run id. The finally block commits or rolls
 * back based only on the Failure flag, then either summarizes or deletes the container.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using System.Threading.Tasks;
using System.Threading;
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.ANNA.Dto.Resources;
using QuareVel.ANNA.Services.Model;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.JobManagement;
using QuareVel.JobManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;

namespace QuareVel.ANNA.Services.Services.ProfileManagement.Maintenance;

/// <summary>
/// Subclasses provide JobInformation and the three abstract Guid properties; RunAsync is virtual,
/// so they may also wrap it.
/// </summary>
internal abstract class ReplaceUserProfileAssociationAccessPermissionService : IProvideAsyncJobService
{
    #region Fields

    /// <summary>
    /// Created last in the constructor from Constants.LoggerName, after every other dependency has
    /// passed its null check.
    /// </summary>
    private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly IProvideProfileInformationService _loadProfileInformationService;
    private readonly IAddAccessPermissionToProfileService _addAccessPermissionToProfileService;
    private readonly IDeleteProfileAccessPermissionAssociationService _deleteProfileAccessPermissionAssociationService;

    private readonly IReloadAuthenticationInformationService _reloadUserAuthenticationService;
    private readonly IUserManagementSystemInformationService _userInformationService;

    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly IProvideAccessPermissionTranslationService _getAccessPermissionNameService;
    private readonly IProvideStringBuilderExtensionsService _stringBuilderService;
    private readonly IMessagingContainerManagerService _containerManagerService;

    /// <summary>
    /// Used asynchronously by RunAsync and synchronously by IsSeedMissing, both with the single id
    /// AccessPermissionIdToReplace.
    /// </summary>
    private readonly ILoadProfileAccessPermissionAssociationListService _loadProfileAccessPermissionAssociationListService;

    /// <summary>
    /// Picked from the injected array in the constructor; it turns a delete message id into
    /// localized text.
    /// </summary>
    private readonly IProvideMessageIdInformationService _profileMessageInformationService;

    #endregion

    #region Constructors

    protected ReplaceUserProfileAssociationAccessPermissionService(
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



    {
        // The factory is only checked here, not stored; it is used once at the end of the
        // constructor to create the logger.
        if(logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _loadProfileInformationService = loadProfileInformationService ?? throw new ArgumentNullException(nameof(loadProfileInformationService));
        _addAccessPermissionToProfileService = addAccessPermissionToProfileService ?? throw new ArgumentNullException(nameof(addAccessPermissionToProfileService));
        _deleteProfileAccessPermissionAssociationService = deleteProfileAccessPermissionAssociationService ?? throw new ArgumentNullException(nameof(deleteProfileAccessPermissionAssociationService));

        _getAccessPermissionNameService = getAccessPermissionNameService ?? throw new ArgumentNullException(nameof(getAccessPermissionNameService));

        _reloadUserAuthenticationService = reloadUserAuthenticationService ?? throw new ArgumentNullException(nameof(reloadUserAuthenticationService));
        _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));

        _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));

        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _stringBuilderService = stringBuilderService ?? throw new ArgumentNullException(nameof(stringBuilderService));

        _loadProfileAccessPermissionAssociationListService = loadProfileAccessPermissionAssociationListService ?? throw new ArgumentNullException(nameof(loadProfileAccessPermissionAssociationListService));

        if(messageInformationServices is null) throw new ArgumentNullException(nameof(messageInformationServices));

        // Takes the first entry whose MessageCategoryId equals the profile management category;
        // null entries are skipped by the null-conditional access. If no entry matches,
        // construction fails with ArgumentOutOfRangeException, so such a provider must be
        // registered.
        _profileMessageInformationService = messageInformationServices.FirstOrDefault(mp => mp?.MessageCategoryId == ProfileManagementMessageIds.CategoryId) ?? throw new ArgumentOutOfRangeException(nameof(messageInformationServices));

        // Create logger instances
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region IProvideAsyncJobService Implementation

    /// <summary>
    /// Information about job
    /// </summary>
    public abstract JobInformation JobInformation { get; }

    /// <summary>
    /// Runs the access permission replacement job
    /// </summary>
    /// <param name="cancellationToken">Token that can be used to cancel a running job</param>
    public virtual async Task<JobExecutionInformation> RunAsync(CancellationToken cancellationToken)
    {
        // Create result
        var jobExecutionInformation = new JobExecutionInformation(JobInformation);

        // A fresh id per run ties this run's container to the SetSummary or DeleteMessageContainer
        // call in the finally block.
        var messageContainerSourceId = Guid.NewGuid();
        var messageContainer = _containerManagerService.CreateMessageContainer<SeedNewAccessPermissionCategory>(messageContainerSourceId);

        // Set only at the very end of the try block. Early returns and exceptions leave it false,
        // and for those paths only the Failure flag decides whether the container survives.
        var addedMessagesToMessageContainer = false;

        // The transaction below is opened on this store, and the finally block commits or rolls
        // back the same instance.
        var patientDataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);
        // Materialized once, so naming and every per-profile seed call use the same permission
        // list.
        var newAccessPermissions = ReplacedByAccessPermissionIds.ToArray();
        // Filled at most once, when the first existing profile is reached. If no listed profile
        // exists, it stays empty and the summary text is empty.
        var newAccessPermissionNames = new StringBuilder();

        try
        {
            // UserId and UserLoginName come out null when no authentication information is
            // available; every change made in this run is recorded under this one session.
            var auditTrailSession = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailJobSignature,
                Timestamp = _dateTimeInformationService.Now,
                UserId = _userInformationService.AuthenticationUserInformation?.UserId,
                UserLoginName = _userInformationService.AuthenticationUserInformation?.UserLoginName
            };

            // Each seed and delete below joins this transaction, so a rollback in the finally
            // block undoes the changes for all profiles together.
            patientDataStoreService.StartTransaction(auditTrailSession);

            // Loads every association with the old permission, whatever its flag, so the emptiness
            // check here matches what IsSeedMissing counts.
            var accessPermissionAssociations = (await _loadProfileAccessPermissionAssociationListService.LoadByAccessPermissionIdAsync(new[]{AccessPermissionIdToReplace}, cancellationToken)).ToList();
            if(!accessPermissionAssociations.Any())
            {
                // No Failure flag is set, so the finally block commits the empty transaction and
                // deletes the container, because addedMessagesToMessageContainer is still false.
                jobExecutionInformation.Result |= JobExecutionResult.Successfully | JobExecutionResult.NotRequired;
                return jobExecutionInformation;
            }

            // Keeps only associations whose flag is true and skips null entries. Distinct
            // processes a profile listed twice only once. If every flag is false or null, the loop
            // is skipped but the reload below still runs.
            var userProfileIds = accessPermissionAssociations.Where(app => app?.AccessPermissionFlag == true).Select(app => app.ProfileId).Distinct().ToList();
            // The returned dictionary is keyed by profile id, and its value is printed as the
            // profile name in messages.
            var userProfileDictionary = await _loadProfileInformationService.GetProfilesAsync(cancellationToken);
            foreach(var userProfileId in userProfileIds)
            {
                // ReSharper disable once InvertIf
                if(!userProfileDictionary.ContainsKey(userProfileId))
                {
                    // A missing profile only logs an error; it adds no container message and sets
                    // no Failure, so the run can still commit.
                    _logger.Error($"New permissions should be seed into profile with ID {userProfileId} but the profile doesn't exist. Skipping to next profile...");
                    continue;
                }

                var profileName = userProfileDictionary[userProfileId];
                
                // Generate storage text
                const string nameSeparator = ", ";
                // The check keeps the names from being built again for every later profile.
                if(newAccessPermissionNames.Length == 0)
                {
                    foreach(var newAccessPermission in newAccessPermissions)
                    {
                        // A blank translation falls back to the Guid's string form, so each new
                        // permission contributes some text to the list.
                        var storeAccessPermissionCategoryName = _getAccessPermissionNameService.GetName(newAccessPermission);
                        if(!string.IsNullOrWhiteSpace(storeAccessPermissionCategoryName))
                            _stringBuilderService.AppendWithSeparator(newAccessPermissionNames, nameSeparator, true, storeAccessPermissionCategoryName);
                        else
                            _stringBuilderService.AppendWithSeparator(newAccessPermissionNames, nameSeparator,  true, $"{newAccessPermission}");
                    }
                }
                
                // Seed permission
                var addAccessPermissionResult = await _addAccessPermissionToProfileService.SeedAsync(userProfileId, newAccessPermissions, cancellationToken);
                // A failed seed stops the loop at once. The failure flag makes the finally block
                // roll back every profile already changed and keep the container with its message.
                if(!addAccessPermissionResult.IsOperationSuccessful)
                {
                    messageContainer.Add(SeedNewAccessPermissionCategory.SeededNewAccessPermissionFailed, $"{StringResources.UserProfileText} {profileName}: {newAccessPermissionNames}");
                    jobExecutionInformation.Result |= JobExecutionResult.Successfully | JobExecutionResult.Failure;
                    return jobExecutionInformation;
                }
                    
                // Only the ProfileModified message id records a success. Other successful outcomes
                // add nothing for this profile.
                if(addAccessPermissionResult.MessageId == ProfileManagementMessageIds.ProfileModified)
                    messageContainer.Add(SeedNewAccessPermissionCategory.SeededNewAccessPermissionSuccessfully, $"{StringResources.UserProfileText} {profileName}: {newAccessPermissionNames}");

                // Delete old permission
                var deleteAccessPermissionAssociation = new ProfileAccessPermissionAssociation
                {
                    ProfileId = userProfileId,
                    AccessPermissionId = AccessPermissionIdToReplace,
                    AccessPermissionFlag = true
                };

                // The association to delete is rebuilt from the profile id, the old permission id
                // and a true flag, the same combination the profile list was filtered on.
                var (isDeleteOperationSuccessful, deleteMessageId) = await _deleteProfileAccessPermissionAssociationService.DeleteProfileAccessPermissionAssociationAsync(deleteAccessPermissionAssociation, cancellationToken);
                // A failed delete only adds a message. It does not set Failure, so the loop goes
                // on and the seed for this profile is committed at the end.
                if(!isDeleteOperationSuccessful)
                {
                    var errorMessageText = new StringBuilder();
                    errorMessageText.Append($"{profileName}: {newAccessPermissionNames}");

                    if(deleteMessageId.HasValue)
                    {
                        // Localized text is appended only when the delete returned a message id
                        // and that id resolves to non-blank text.
                        var localizedMessage = _profileMessageInformationService.GetMessageTextOrDefault(deleteMessageId);
                        if(!string.IsNullOrWhiteSpace(localizedMessage))
                            errorMessageText.AppendLine(localizedMessage);
                    }

                    messageContainer.Add(SeedNewAccessPermissionCategory.RemoveExistingAccessPermissionFromProfileFailed, errorMessageText.ToString());
                }
            }

            // Reload authentication information
            var loadResult = await _reloadUserAuthenticationService.ReloadAsync(cancellationToken);
            if(!loadResult.IsOperationSuccessful)
            {
                // A reload failure returns at once; the rollback happens and the failure flag
                // keeps this message in the container.
                messageContainer.Add(SeedNewAccessPermissionCategory.ReloadCurrentUserInformationFailed);
                jobExecutionInformation.Result |= JobExecutionResult.Successfully | JobExecutionResult.Failure;
                return jobExecutionInformation;
            }
            else
            {
                // Successfully is added to the Result flags here without Failure, so this path
                // commits.
                messageContainer.Add(SeedNewAccessPermissionCategory.ReloadCurrentUserInformationSuccessfully);
                jobExecutionInformation.Result |= JobExecutionResult.Successfully;
            }
            
            // A successful run keeps its container only when it holds messages; every failure
            // keeps it through the failure flag.
            addedMessagesToMessageContainer = messageContainer.Any();
        }
        catch(Exception ex)
        {
            // The full exception text goes into the container. The Failure flag set below makes
            // the finally block roll back and keep the container.
            messageContainer.Add(SeedNewAccessPermissionCategory.Failure, ex.ToString());

            _logger.Error(ex, "Failure while seeding a new profile permission.");
            jobExecutionInformation.Result |= JobExecutionResult.Successfully | JobExecutionResult.Failure;
        }
        finally
        {
            // Committing depends only on the Failure flag; a result with no value
            // counts as having no failures.
            var hasFailures = HasJobFailures(jobExecutionInformation);
            
            // Runs on every path, including the early returns inside the try block.
            if(!hasFailures)
                patientDataStoreService.Commit();
            else
                patientDataStoreService.Rollback();

            if(addedMessagesToMessageContainer || hasFailures)
            {
                // Both summaries carry the joined names of the new permissions; only the summary
                // value differs, chosen by hasFailures.
                if(!hasFailures)
                    _containerManagerService.SetSummary(messageContainerSourceId, SeedNewAccessPermissionSummary.SeedSplitAddAndEditPatientSuccessfully, newAccessPermissionNames.ToString());
                else
                    _containerManagerService.SetSummary(messageContainerSourceId, SeedNewAccessPermissionSummary.SeedSplitAddAndEditPatientFailed, newAccessPermissionNames.ToString());
            }
            else
            {
                // Reached when the run did not get to the end of the try block and had no failure,
                // for example when the job was not required.
                _containerManagerService.DeleteMessageContainer(messageContainerSourceId);
            }
        }

        // Reached after the catch block or after normal completion of the try block.
        return jobExecutionInformation;
    }

    #endregion
    #region Methods

    protected abstract Guid AuditTrailJobSignature { get; }
    protected abstract Guid AccessPermissionIdToReplace { get; }
    /// <summary>
    /// Enumerated once per run; an empty sequence leaves the name list empty and seeds an empty
    /// array into each profile.
    /// </summary>
    protected abstract IEnumerable<Guid> ReplacedByAccessPermissionIds { get; }

    /// <summary>
    /// Uses the synchronous load. It returns Required while any association with the old permission
    /// remains, including those whose flag is not true, which RunAsync leaves in place.
    /// </summary>
    protected JobRequirementState IsSeedMissing()
    {
        // Determine if any profile still holds the permission to replace
        var accessPermissionAssociations = _loadProfileAccessPermissionAssociationListService.LoadByAccessPermissionId(new[]{AccessPermissionIdToReplace}).ToList();
        var requirementState = accessPermissionAssociations.Any() ? JobRequirementState.Required : JobRequirementState.NotRequired;
        return requirementState;
    }
    private bool HasJobFailures(JobExecutionInformation jobExecutionInformation)
    {
        if(jobExecutionInformation is null) throw new ArgumentNullException(nameof(jobExecutionInformation));
        // Result is nullable; null counts as no failure, so a result that was never set would
        // commit.
        return jobExecutionInformation.Result?.HasFlag(JobExecutionResult.Failure) == true;
    }

    #endregion
}
