/*
 * Imports screener rows from a HiTrack CSV file into the user store, creating new users, updating
 * changed ones and switching users active or inactive. ImportScreeners checks the configured
 * default profile and then passes three callbacks to the base class's ImportFromFile.
 * RetrieveScreeners loads the existing users keyed by LoginId, TransformScreener maps and saves
 * one row, and DeactivateUser handles an existing user whose id is not in the found-id set. Four
 * lists shared by these callbacks collect new active, new inactive, activated and deactivated
 * users. Afterwards ReportUsers posts a message group for each list that is not empty, and
 * settingsChanged tells the caller whether any list got an entry.
 */
using System.Text;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;
using QuareVel.DataExchange.HiTrack.Csv.Extensions;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using QuareVel.DataExchange.Model;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.Importer;

/// <summary>
/// Screener import built on HiTrackImportBase, which supplies Logger, UpdateField, ImportFromFile
/// and the normalized-map helper used below.
/// </summary>
internal class ImportHiTrackScreenersService : HiTrackImportBase, IImportHiTrackScreenersService
{
    private readonly ILoadUserListService _loadUserListService;
    private readonly ISaveUserService _saveUserService;
    private readonly ILoadProfileListService _loadProfileListService;
    private readonly IMessagingContainerManagerService _containerManagerService;

    public ImportHiTrackScreenersService(ILogFactoryService logFactoryService,
                                         ILoadUserListService loadUserListService,
                                         ISaveUserService saveUserService,
                                         ILoadProfileListService loadProfileListService,
                                         IProvideEntityInformationService entityInformationProviderService,
                                         IProvideFileSystemOperationsService fileSystemOperationsService,
                                         IProvideDateTimeInformation dateTimeInformationService,
                                         IMessagingContainerManagerService containerManagerService)
        : base(logFactoryService, entityInformationProviderService, fileSystemOperationsService, dateTimeInformationService)
    {
        // Each dependency is checked here, so a missing one fails at construction rather than
        // partway through an import.
        _loadUserListService = loadUserListService ?? throw new ArgumentNullException(nameof(loadUserListService));
        _saveUserService = saveUserService ?? throw new ArgumentNullException(nameof(saveUserService));
        _loadProfileListService = loadProfileListService ?? throw new ArgumentNullException(nameof(loadProfileListService));
        _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
    }

    /// <summary>
    /// A missing or empty defaultProfileId only posts ConfigurationInvalid, and an unknown one
    /// posts DefaultUserProfileMissing. In both cases profileId stays Guid.Empty, so existing users
    /// can still be updated but any row that would create a new user throws in TransformScreener.
    /// </summary>
    public Dictionary<string, User> ImportScreeners(string fileName,
                                                    string defaultPassword,
                                                    Guid? defaultProfileId,
                                                    string defaultLanguage,
                                                    Guid messageContainerSourceId,
                                                    out bool settingsChanged)
    {
        var messagingService = _containerManagerService.CreateMessageContainer<HiTrackDataExchangeMessageCategory>(messageContainerSourceId);
        settingsChanged = false;
        var profileId = Guid.Empty;
        if (defaultProfileId.HasValue && defaultProfileId.Value != Guid.Empty)
        {
            var id = defaultProfileId.Value;
            if (_loadProfileListService.Load(id) != null)
            {
                profileId = id;
            }
            else
            {
                Logger.Warning("HiTrack: Configured default screener profile {0} is not valid.", id);
                messagingService.Add(HiTrackDataExchangeMessageCategory.DefaultUserProfileMissing, null);
            }
        }
        else
        {
            messagingService.Add(HiTrackDataExchangeMessageCategory.ConfigurationInvalid, null);
        }

        try
        {
            // Captured once so DeactivateUser can keep this one user active while it deactivates
            // other users that are not in the file.
            var adminId = Signatures.AdministratorUserId;
            var newInactiveUsers = new List<User>();
            var newActiveUsers = new List<User>();
            var oldDeactivatedUsers = new List<User>();
            var oldActivatedUsers = new List<User>();
            // Rows are keyed by screener Code and matched against the LoginId map from
            // RetrieveScreeners. The four lists are captured by both lambdas, so one row's result
            // affects the login-name checks for later rows and the final report.
            var result = ImportFromFile<HiTrackScreener, User>
                (                    HiTrackImportKind.Screeners,
                                fileName,
                                RetrieveScreeners,
                                hs => hs?.Code,
                                (screener, code, user, ids, currentUsers, ms) =>
                                    TransformScreener(screener, code, user,
                                                      defaultPassword,
                                                      profileId, defaultLanguage, adminId, ids,
                                                      currentUsers, newActiveUsers, newInactiveUsers, oldActivatedUsers, oldDeactivatedUsers,
                                                      ms),
                                screener => screener?.Fullname,
                                messagingService,
                                (user, foundIds, rs) =>
                                {
                                    DeactivateUser(user, foundIds, adminId, oldActivatedUsers, oldDeactivatedUsers, messagingService);
                                });

            // Reports go out in a fixed order: new active users, new inactive users, reactivated
            // users, then deactivated users.
            ReportUsers(true, true, newActiveUsers, messagingService);
            ReportUsers(true, false, newInactiveUsers, messagingService);
            ReportUsers(false, true, oldActivatedUsers, messagingService);
            ReportUsers(false, false, oldDeactivatedUsers, messagingService);

            // True when at least one user was created or had its active state changed. A plain
            // field update on an existing user does not set it.
            settingsChanged = newInactiveUsers.Any() || newActiveUsers.Any() || oldDeactivatedUsers.Any() || oldActivatedUsers.Any();
            return result;
        }
        catch (Exception ex)
        {
            // The failure is logged with the file name, and the plain throw rethrows it with its
            // original stack trace.
            Logger.Error(ex, "Failure while importing HiTrack screeners from {0}.", fileName);
            throw;
        }
    }

    /// <summary>
    /// Loads the current users with Load(false) and lets the base class build the map keyed by each
    /// user's LoginId.
    /// </summary>
    private (List<User> currentUsers, Dictionary<string, User> map) RetrieveScreeners(IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        return RetrieveElementsAndBuildNormalizedMap
            (HiTrackImportKind.Screeners,
             () => _loadUserListService.Load(false).ToList(),
             u => u?.LoginId,
             messagingService);
    }

    /// <summary>
    /// Returns null after posting a message when no free login name can be found or when the save
    /// fails. It throws DataExchangeException when a new user is needed but profileId is
    /// Guid.Empty.
    /// </summary>
    private User TransformScreener(HiTrackScreener screener,
                                   string code,
                                   User existingUser,
                                   string defaultPassword,
                                   Guid profileId,
                                   string language,
                                   Guid adminId,
                                   ISet<Guid> foundIds,
                                   List<User> currentUsers,
                                   List<User> newActiveUsers,
                                   List<User> newInactiveUsers,
                                   List<User> activatedUsers,
                                   List<User> deactivatedUsers,
                                   IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        var isNewUser = false;
        var fieldsChanged = false;
        // Defaults to true, but it is only compared for existing users, whose real state replaces
        // it below.
        var oldActiveState = true;

        // Create a new user if needed
        var result = existingUser;
        if (result == null)
        {
            if (profileId == Guid.Empty)
            {
                Logger.Error("Can't import new user '{0}' since the default profile ID is invalid.", code);
                // The "{0}" fallback keeps the message non-empty if the resource string is null.
                throw new DataExchangeException(string.Format(Resources.HiTrackPickListImporter_InvalidDefaultProfile ?? "{0}", code));
            }
            // A new user's LoginId is the row code, which is the same key RetrieveScreeners maps
            // existing users by on later imports.
            result = new User
            {
                Id = Guid.NewGuid(),
                LoginId = code,
                ProfileId = profileId,
                Password = defaultPassword
            };
            isNewUser = true;
        }
        else
        {
            oldActiveState = existingUser.IsActive;
        }

        // Update fields
        result.OrderNumber = UpdateField(result.OrderNumber, screener.OrderNumber, ref fieldsChanged);
        result.Language = UpdateField(result.Language, language, ref fieldsChanged);
        // The active flag follows the Show column: the user is active only when Show has the value
        // "Y".
        result.IsActive = UpdateField(result.IsActive, screener.Show.HasValue("Y"), ref fieldsChanged);

        // Guess name and LoginName from fullname
        var parts = (screener.Fullname ?? string.Empty).Split(',');
        // Only the first two comma-separated parts are used. For example, "Smith, John, Jr" sets
        // Surname "Smith" and Forename "John" and drops "Jr". A name with no comma sets only the
        // Surname and leaves Forename unchanged.
        for (var i = 0; i < Math.Min(2, parts.Length); i++)
        {
            var part = parts[i].Trim();
            if (i == 0)
            {
                result.Surname = UpdateField(result.Surname, part, ref fieldsChanged);
            }
            else
            {
                result.Forename = UpdateField(result.Forename, part, ref fieldsChanged);
            }
        }

        // A login name is generated only when none exists, so a login name that is already set is
        // never rewritten by the import.
        if (string.IsNullOrEmpty(result.LoginName))
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(result.Surname))
            {
                if (!string.IsNullOrEmpty(result.Forename))
                {
                    // For example, Forename "John" and Surname "Smith" give "JSmith". With an
                    // empty Surname, proposal1 stays empty and the code is tried instead.
                    sb.Append(result.Forename.Substring(0, 1));
                }

                sb.Append(result.Surname);
            }

            var proposal1 = sb.ToString();
            // The candidate is checked against the stored users other than this one and against
            // users created earlier in this run.
            if (!string.IsNullOrEmpty(proposal1) && !IsLoginNameOccupied(proposal1, result.Id, currentUsers, newActiveUsers, newInactiveUsers))
            {
                result.LoginName = proposal1;
            }
            else if (!string.IsNullOrEmpty(code) && !IsLoginNameOccupied(code, result.Id, currentUsers, newActiveUsers, newInactiveUsers))
            {
                result.LoginName = code;
            }
            else
            {
                Logger.Warning($"Login names '{proposal1}' and '{code}' are occupied.");
                var message = string.Format(Resources.HiTrackPickListImporter_LoginNamesAlreadyExist, proposal1, code);
                messagingService.Add(HiTrackDataExchangeMessageCategory.LoginNamesAlreadyExist, message);
                // This returns before foundIds.Add, so the user's id is not recorded as found in
                // the file.
                return null;
            }
        }

        // The id is recorded before saving, so a user whose save fails below is still counted as
        // found and DeactivateUser leaves it alone.
        foundIds.Add(result.Id);
        if (isNewUser)
        {
            var saveResult = _saveUserService.AddUser(result, true);
            if (!saveResult.Success)
            {
                Logger.Error($"Error {saveResult.ErrorMessageId} occurred when saving user '{result.LoginName}' with code '{code}'. ");
                var message = string.Format(Resources.HiTrackPickListImporter_ScreenerImportFailure, code, saveResult.ErrorMessageId);
                messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, message);
                return null;
            }
        }
        else if (fieldsChanged)
        {
            // Existing users are written back only when UpdateField reported a change. Unchanged
            // rows cause no save.
            var saveResult = _saveUserService.UpdateUser(result);
            if (!saveResult.Success)
            {
                Logger.Error($"Error {saveResult.ErrorMessageId} occurred when updating user '{result.LoginName}' with code '{code}'. ");
                var message = string.Format(Resources.HiTrackPickListImporter_ScreenerImportFailure, code, saveResult.ErrorMessageId);
                messagingService.Add(HiTrackDataExchangeMessageCategory.SingleImportFailure, message);
                return null;
            }
        }

        var newActiveState = result.IsActive;
        // New users go to a list by their active state, and these lists also feed
        // IsLoginNameOccupied for later rows. Existing users are listed only when their active
        // state flipped.
        if (existingUser == null) // add new user
        {
            (newActiveState ? newActiveUsers : newInactiveUsers).Add(result);
        }
        else if (newActiveState != oldActiveState)
        {
            (newActiveState ? activatedUsers : deactivatedUsers).Add(result);
        }

        return result;
    }

    /// <summary>
    /// The target state is active for the administrator and inactive for every other user. A user
    /// already in that state is skipped, and so is one whose id was found in the file. For example,
    /// an inactive administrator missing from the file is set active and listed as activated.
    /// </summary>
    private void DeactivateUser(User user,
                                ISet<Guid> foundIds,
                                Guid adminId,
                                List<User> activatedUsers,
                                List<User> deactivatedUsers,
                                IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        var state = user.Id == adminId;
        if (user.IsActive == state)
        {
            return;
        }

        if (foundIds.Contains(user.Id))
        {
            return;
        }

        user.IsActive = state;
        var saveResult = _saveUserService.UpdateUser(user);
        if (!saveResult.Success)
        {
            Logger.Error($"Error {saveResult.ErrorMessageId} occurred when (de)activating user '{user.LoginName}' with code '{user.LoginId}'.");
            // The "{0} / {1}" fallback is used when the resource string is null.
            var message = string.Format(Resources.HiTrackPickListImporter_ScreenerDeactivationFailure ?? "{0} / {1}", user.LoginId, saveResult.ErrorMessageId);
            messagingService.Add(HiTrackDataExchangeMessageCategory.SingleDeactivationFailure, message);
            return;
        }
        (state ? activatedUsers : deactivatedUsers).Add(user);
    }

    /// <summary>
    /// An empty name counts as occupied, so it is never chosen. Names are compared
    /// case-insensitively, so "jsmith" clashes with "JSmith". Only the stored-user check excludes
    /// the user's own id; users created in this run are always compared.
    /// </summary>
    private static bool IsLoginNameOccupied(string loginName,
                                            Guid userId,
                                            List<User> currentUsers,
                                            List<User> newActiveUsers,
                                            List<User> newInactiveUsers)
    {
        if (string.IsNullOrEmpty(loginName))
        {
            return true;
        }

        return currentUsers.Any(u => u.Id != userId && string.Equals(u.LoginName, loginName, StringComparison.OrdinalIgnoreCase)) ||
               newActiveUsers.Any(u => string.Equals(u.LoginName, loginName, StringComparison.OrdinalIgnoreCase)) ||
               newInactiveUsers.Any(u => string.Equals(u.LoginName, loginName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Does nothing for an empty list. Otherwise it posts one intro message and then one message
    /// per user, formatted with LoginName and FullName.
    /// </summary>
    private void ReportUsers(bool isNew,
                             bool isActive,
                             List<User> users,
                             IMessagingService<HiTrackDataExchangeMessageCategory> messagingService)
    {
        if (!users.Any())
        {
            return;
        }

        var (mCategory, mDescription, uCategory) = GetMessageStuff(isNew, isActive);
        messagingService.Add(mCategory, mDescription);
        var msgTemplate = Resources.HiTrackPickListImporter_ChangedUserMessage ?? "{0} / {1}";
        foreach (var user in users)
        {
            var message = string.Format(msgTemplate, user.LoginName, user.FullName);
            messagingService.Add(uCategory, message);
        }
    }

    /// <summary>
    /// Maps the (isNew, isActive) pair to the intro category, the intro text and the per-user
    /// category. For example, (false, false) gives the deactivated-users trio.
    /// </summary>
    private static (HiTrackDataExchangeMessageCategory Category,
        string Message,
        HiTrackDataExchangeMessageCategory UserCategory) GetMessageStuff(bool isNew, bool isActive)
    {
        if (isNew)
        {
            if (!isActive)
            {
                return (HiTrackDataExchangeMessageCategory.NewInactiveUserIntro,
                        Resources.HiTrackPickListImporter_NewInactiveUsers,
                        HiTrackDataExchangeMessageCategory.NewInactiveUser);
            }

            return (HiTrackDataExchangeMessageCategory.NewActiveUserIntro,
                    Resources.HiTrackPickListImporter_NewActiveUsers,
                    HiTrackDataExchangeMessageCategory.NewActiveUser);
        }

        if (!isActive)
        {
            return (HiTrackDataExchangeMessageCategory.OldDeactivatedUserIntro,
                    Resources.HiTrackPickListImporter_DeactivatedUsers,
                    HiTrackDataExchangeMessageCategory.OldDeactivatedUser);
        }

        return (HiTrackDataExchangeMessageCategory.OldActivatedUserIntro,
                Resources.HiTrackPickListImporter_ActivatedUsers,
                HiTrackDataExchangeMessageCategory.OldActivatedUser);
    }
}
