/*
 * Synchronises local user accounts with the device users in an S4H sync response. The public
 * ImportUsers loads the current users once and passes that same list to the private ImportUsers,
 * which matches, renames or creates accounts and appends new ones to it. DeactivateUsers then uses
 * that list and the set of matched user Ids to deactivate every other active user. After that, the
 * stored auto-login user is cleared. Each helper logs and tracks its own failures through the
 * context's TrackingService and returns a success flag, so the public method reports failure by
 * returning false rather than by throwing.
 */
#region Using Directives

using PATH.DataExchange.PRISARIA.England.Contracts;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;
using PATH.DataExchange.PRISARIA.England.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.DataExchange.Model;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace PATH.DataExchange.PRISARIA.England.Services.Import;

/// <summary>
/// Implements the <see cref="IProvideS4HImportUsersService" />
/// interface.
/// </summary>
/// <seealso cref="PATH.DataExchange.PRISARIA.England.S4HImportBase" />
/// <seealso cref="PATH.DataExchange.PRISARIA.England.Contracts.Services.Import.IProvideS4HImportUsersService" />
internal class S4HUserImportServiceService
    : S4HImportBase,
    IProvideS4HImportUsersService
{
    #region Fields

    private readonly ILoadUserListService _loadUserListService;
    private readonly ISaveUserService _saveUserService;
    private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserManagementConfigurationService;
    private readonly ISaveConfigurationService<UserManagementConfiguration> _saveUserManagementConfigurationService;
    /// <summary>
    /// Chosen in the constructor as the provider for the user-management message category; it turns
    /// the error Ids returned by the save service into message text.
    /// </summary>
    private readonly IProvideMessageIdInformationService _userMessageInformationProviderService;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="S4HUserImportServiceService" />
    /// class.
    /// </summary>
    /// <param name="logFactoryService">
    /// The log factory service.
    /// </param>
    /// <param name="loadUserListService">
    /// The load user list service.
    /// </param>
    /// <param name="saveUserService">
    /// The save user list service.
    /// </param>
    /// <param name="loadUserManagementConfigurationService">
    /// The load user management configuration service.
    /// </param>
    /// <param name="saveUserManagementConfigurationService">
    /// The save user management configuration service.
    /// </param>
    /// <param name="dateTimeInformationService">
    /// The DateTime information service.
    /// </param>
    /// <param name="md5HashService">
    /// The MD5 hash service.
    /// </param>
    /// <param name="messageInformationProviders">
    /// The available message information providers.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="loadUserListService" /> is <see langword="null" /> -or-
    /// <paramref name="saveUserService" /> is <see langword="null" /> -or-
    /// <paramref name="loadUserManagementConfigurationService" /> is <see langword="null" /> -or-
    /// <paramref name="saveUserManagementConfigurationService" /> is <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// No user management message information provider was found.
    /// </exception>
    public S4HUserImportServiceService
        (
        ILogFactoryService logFactoryService,
        ILoadUserListService loadUserListService,
        ISaveUserService saveUserService,
        ILoadConfigurationService<UserManagementConfiguration> loadUserManagementConfigurationService,
        ISaveConfigurationService<UserManagementConfiguration> saveUserManagementConfigurationService,
        IProvideDateTimeInformation dateTimeInformationService,
        IProvideMd5HashComputationService md5HashService,
        IProvideMessageIdInformationService[] messageInformationProviders
        )
        : base
        (
        logFactoryService,
        dateTimeInformationService,
        md5HashService
        )
    {
        _loadUserListService = loadUserListService ?? throw new ArgumentNullException(nameof(loadUserListService));
        _saveUserService = saveUserService ?? throw new ArgumentNullException(nameof(saveUserService));
        _loadUserManagementConfigurationService = loadUserManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserManagementConfigurationService));
        _saveUserManagementConfigurationService = saveUserManagementConfigurationService ?? throw new ArgumentNullException(nameof(saveUserManagementConfigurationService));

        // Picks the first non-null provider whose MessageCategoryId matches the user-management
        // category. If no provider matches, construction fails with ArgumentOutOfRangeException. A
        // null array makes FirstOrDefault throw ArgumentNullException.
        _userMessageInformationProviderService = messageInformationProviders.FirstOrDefault(mp => mp?.MessageCategoryId == UserManagementMessageIds.CategoryId)
            ?? throw new ArgumentOutOfRangeException(nameof(messageInformationProviders));
    }

    #endregion

    #region IProvideS4HImportUsersService

    /// <summary>
    /// Imports the configuration users.
    /// </summary>
    /// <param name="dataExchangeContext">The data exchange context.</param>
    /// <param name="s4HConfigurationData">The data.</param>
    public bool ImportUsers
        (
        IS4HDataExchangeContext dataExchangeContext,
        espSyncAllResponse s4HConfigurationData
        )
    {
        // Any exception that escapes the steps below, including one from DeactivateAutoLogin, is
        // logged, tracked as UserImportFailure and turned into a false result.
        try
        {
            // Try to read users. Abort if an error was reported.
            (bool success, List<User>? currentUsers) = GetCurrentUsers(dataExchangeContext);

            // GetCurrentUsers has already logged and tracked the load failure, so this only stops
            // the run.
            if ( !success )
                return false;

            // A missing DeviceUsers array is treated as an empty one. With no received users,
            // activeUserIds ends up empty, so every active local user is deactivated.
            UserDetails[] receivedUserList = s4HConfigurationData.DeviceUsers ?? [];

            (success, HashSet<Guid>? activeUserIds, HashSet<Guid>? newUserIds) = ImportUsers(receivedUserList, currentUsers, dataExchangeContext);

            // On import failure, deactivation and the auto-login reset are skipped. Users already
            // added or renamed in this run stay saved.
            if ( !success )
                return false;

            // The private ImportUsers always returns non-null sets, so this only satisfies
            // nullability.
            activeUserIds ??= [];

            // Deactivate all users not imported in the currently received data.
            (success, HashSet<Guid>? deActivatedUserIds) = DeactivateUsers(currentUsers, activeUserIds, dataExchangeContext);

            // If deactivation throws, the auto-login setting is left untouched.
            if ( !success )
                return false;

            // Also deactivate autologin.
            DeactivateAutoLogin();

            // Renames are not counted as changes here. Example: three received users that all
            // match existing accounts, with nothing deactivated, give zero new and zero
            // deactivated Ids, so UserNoRegistrationChanges is tracked. If newUserIds were null,
            // the comparison would be false and no message would be tracked.
            if ( newUserIds?.Count == 0 && deActivatedUserIds.Count == 0 )
            {
                // If no changes have been detected, add another message text.
                dataExchangeContext.TrackingService.TrackMessage
                    (
                    dataExchangeContext,
                    EspDataExchangeMessageCategory.UserNoRegistrationChanges
                    );
            }
        }
        // Track all errors and let the import continue.
        catch ( Exception ex )
        {
            Logger.Error
                (
                ex,
                "Failure while importing S4H users."
                );

            dataExchangeContext.TrackingService.TrackMessage
                (
                dataExchangeContext,
                EspDataExchangeMessageCategory.UserImportFailure,
                FormatWithException
                    (
                    ResourceFiles.EspResources.Esp_UserImportFailure,
                    ex
                    )
                );

            return false;
        }

        return true;
    }

    #endregion

    #region Helper

    /// <summary>
    /// Gets the list of current users.
    /// </summary>
    /// <param name="dataExchangeContext"></param>
    /// <returns><see langword="true" /> -or- <see langword="false" /> if an error was reported</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="dataExchangeContext"/> is <see langword="null" />.
    /// </exception>
    private (bool, List<User>) GetCurrentUsers
        (
        IS4HDataExchangeContext dataExchangeContext
        )
    {
        if ( dataExchangeContext == null )
            throw new ArgumentNullException(nameof(dataExchangeContext));

        List<User>? currentUsers;

        try
        {
            // The result is copied into a List because ImportUsers appends newly created users to
            // it, and DeactivateUsers later reads the same list.
            currentUsers = _loadUserListService.Load(false).ToList();
        }
        catch ( Exception ex )
        {
            Logger.Error
                (
                ex,
                "Failure while loading users list."
                );

            dataExchangeContext.TrackingService.TrackMessage
                (
                dataExchangeContext,
                EspDataExchangeMessageCategory.UserLoadInventoryFailure,
                FormatWithException
                    (
                    ResourceFiles.EspResources.Esp_UserImportFailure,
                    ex
                    )
                );

            // The empty list is never used, because the caller stops as soon as the flag is false.
            return (false, new List<User>());
        }

        return (true, currentUsers);
    }

    /// <summary>
    /// Imports users which are not yet existing.
    /// </summary>
    /// <param name="receivedS4HUsers">The received s4 H users.</param>
    /// <param name="localUsers">The local users.</param>
    /// <param name="dataExchangeContext">The data exchange context.</param>
    private (bool, HashSet<Guid>?, HashSet<Guid>?) ImportUsers
        (
        UserDetails[] receivedS4HUsers,
        List<User> localUsers,
        IS4HDataExchangeContext dataExchangeContext
        )
    {
        if ( dataExchangeContext == null )
            throw new ArgumentNullException(nameof(dataExchangeContext));

        // activeUserIds holds the Id of every matched or created local user and protects those
        // users from deactivation. newUserIds holds only the created ones. importedUserIds holds
        // normalised S4H user Ids and catches repeats within this batch; it uses default,
        // case-sensitive string equality, whereas the lookups in localUsers below ignore case.
        HashSet<Guid>? activeUserIds = [],
            newUserIds = [];
        HashSet<string> importedUserIds = [];

        try
        {
            // A null array would throw here and be handled by the catch below as an import
            // failure.
            foreach ( UserDetails s4HUser in receivedS4HUsers! )
            {
                // Null entries are skipped without any tracking message.
                if ( s4HUser == null )
                    continue;

                string s4HUserId = S4HNormalize(s4HUser.espUserID),
                    s4HScreenerId = S4HNormalize(s4HUser.ScreenerId);

                // Both the user Id and the screener Id are needed, because they become LoginId and
                // LoginName.
                if ( string.IsNullOrEmpty(s4HUserId) || string.IsNullOrEmpty(s4HScreenerId) )
                {
                    Logger.Error($"Skipping import of user with empty user/screener ID ('{s4HUserId}', '{s4HScreenerId}').");

                    dataExchangeContext.TrackingService.TrackImportFailed<UserDetails, User>
                        (
                        dataExchangeContext,
                        s4HUser,
                        null,
                        EspDataExchangeMessageCategory.UserSkippedEmptyId,
                        string.Format
                            (
                            ResourceFiles.EspResources.Esp_UserSkippedEmptyId ?? "'{0}' / '{1}'",
                            s4HUserId,
                            s4HScreenerId
                            )
                        );

                    continue;
                }

                // The first entry for a user Id wins. An Id is recorded only after it has been
                // matched or created, so an entry skipped for a name collision does not block a
                // later entry with the same Id.
                if ( importedUserIds.Contains(s4HUserId) )
                {
                    Logger.Warning("Skipping import of an already handled user (user ID '" + s4HUserId + "').");

                    dataExchangeContext.TrackingService.TrackImportFailed<UserDetails, User>
                        (
                        dataExchangeContext,
                        s4HUser,
                        null,
                        EspDataExchangeMessageCategory.UserSkippedAlreadyHandled,
                        string.Format
                            (
                            ResourceFiles.EspResources.Esp_UserSkippedAlreadyHandled ?? "{0}",
                            s4HUserId
                            )
                        );

                    continue;
                }

                // The derived Guid serves both as a fallback key for finding a local user and as
                // the Id of a newly created user.
                Guid newUserId = GenerateGuid(s4HUserId);

                // Matching is by LoginId first, ignoring case, and only then by the derived Id.
                User? user = localUsers.FirstOrDefault(u => u is not null && string.Compare(u.LoginId, s4HUserId, StringComparison.OrdinalIgnoreCase) == 0);

                if ( user is null )
                    user = localUsers.FirstOrDefault(u => u is not null && u.Id == newUserId);

                bool success;
                Guid? errorId;

                if ( user is not null )
                {
                    // The rename runs only if the screener Id differs from the current LoginName
                    // and no local user, inactive ones included, already holds it. If the name is
                    // taken, the user keeps the old name and is still counted as active, and no
                    // message is tracked.
                    if ( string.Compare(user.LoginName, s4HScreenerId, StringComparison.OrdinalIgnoreCase) != 0 && !localUsers.Any(u => string.Compare(u?.LoginName, s4HScreenerId, StringComparison.OrdinalIgnoreCase) == 0) )
                    {
                        // Renaming is allowed if the new name is not used by any other user.

                        string oldLoginName = user.LoginName;

                        // The name is changed on the shared object before the save. If the save
                        // fails, that object keeps the new name, but the thrown exception ends the
                        // whole import.
                        user.LoginName = s4HScreenerId;
                        (success, errorId) = _saveUserService.UpdateUser(user);

                        if ( !success )
                        {
                            dataExchangeContext.TrackingService.TrackImportFailed<UserDetails, User>
                                (
                                dataExchangeContext,
                                s4HUser,
                                null,
                                EspDataExchangeMessageCategory.UserImportFailure,
                                _userMessageInformationProviderService
                                        .GetMessageTextOrDefault(errorId)
                                );

                            // The catch below tracks a second, general UserImportFailure and
                            // returns false, so the remaining received users are not processed.
                            throw new DataExchangeException("Could not save changed user.");
                        }

                        dataExchangeContext.TrackingService.TrackMessage
                            (
                            dataExchangeContext,
                            EspDataExchangeMessageCategory.UserImportNameChanged,
                            oldLoginName + " -> " + user.LoginName
                            );
                    }

                    // The matched user's IsActive flag is left as it is; adding its Id here only
                    // keeps it out of DeactivateUsers.
                    importedUserIds.Add(s4HUserId);
                    activeUserIds.Add(user.Id);

                    continue;
                }

                // Reached only when no local user matches by LoginId or derived Id. A login name
                // held by any local user, active or inactive, blocks creation.
                User? existingUser = localUsers.FirstOrDefault(u => u is not null && string.Compare(u.LoginName, s4HScreenerId, StringComparison.OrdinalIgnoreCase) == 0);

                if ( existingUser is not null )
                {
                    string existingLoginId = existingUser.LoginId;

                    // Active user name collisions are not allowed.

                    Logger.Error($"Skipping import of user '{s4HUserId}' since user '{existingLoginId}' occupies login name '{s4HScreenerId}'.");

                    dataExchangeContext.TrackingService.TrackImportFailed<UserDetails, User>
                        (
                        dataExchangeContext,
                        s4HUser,
                        null,
                        EspDataExchangeMessageCategory.UserSkippedDuplicate,
                        string.Format
                            (
                            ResourceFiles.EspResources.Esp_UserSkippedDuplicate ?? "'{0}' / '{1}' / '{2}'",
                            s4HUserId,
                            existingLoginId,
                            s4HScreenerId
                            )
                        );

                    continue;
                }

                // Read once, so Created and Modified hold the same timestamp.
                DateTime now = DateTimeInformationService.Now;

                // New accounts are created inactive, with no password and a required password
                // change. The profile comes from the preset settings and the site from the
                // context's home site.
                user = new User
                {
                    Id = newUserId,
                    LoginId = s4HUserId, // QuareVel user ID here is the espUserID
                    LoginName = s4HScreenerId, // QuareVel login name here is the S4H screener ID
                    ProfileId = dataExchangeContext.S4HDataExchangePresetSettings.DefaultUserProfileId,
                    SiteId = dataExchangeContext.HomeSiteId,
                    Language = "en",
                    Password = null,
                    IsActive = false,
                    IsPasswordChangeRequired = true,
                    Created = now,
                    Modified = now
                };

                (success, errorId) = _saveUserService.AddUser(user, false);

                // A failed add aborts the loop in the same way as a failed rename: the failure is
                // tracked per user here and again as a general failure in the catch.
                if ( !success )
                {
                    dataExchangeContext.TrackingService.TrackImportFailed<UserDetails, User>
                        (
                        dataExchangeContext,
                        s4HUser,
                        null,
                        EspDataExchangeMessageCategory.UserImportFailure,
                        _userMessageInformationProviderService
                                .GetMessageTextOrDefault(errorId)
                        );

                    throw new DataExchangeException("Could not save new user.");
                }

                dataExchangeContext.TrackingService.TrackImportSuccessfully
                    (
                    dataExchangeContext,
                    s4HUser,
                    user,
                    EspDataExchangeMessageCategory.UserImportSuccessfully
                    );

                // Appending the new user lets later entries in this batch match its LoginId or
                // collide with its LoginName. Because this is the caller's list, DeactivateUsers
                // also sees the new user but leaves it alone, since IsActive is false.
                localUsers.Add(user);

                importedUserIds.Add(s4HUserId);
                activeUserIds.Add(user.Id);
                newUserIds.Add(user.Id);
            }
        }
        catch ( Exception ex )
        {
            Logger.Error
                (
                ex,
                "Failure while importing users"
                );

            dataExchangeContext.TrackingService.TrackMessage
                (
                dataExchangeContext,
                EspDataExchangeMessageCategory.UserImportFailure,
                FormatWithException
                    (
                    ResourceFiles.EspResources.Esp_UserImportFailure,
                    ex
                    )
                );

            // The partial sets are returned, but the caller ignores them once the flag is false.
            return ( false, activeUserIds, newUserIds );
        }

        return (true, activeUserIds, newUserIds);
    }

    /// <summary>
    /// Deactivate users that were not included in the current imported configuration data.
    /// </summary>
    /// <param name="currentUsers">The current users.</param>
    /// <param name="activeUserIds">The ids of active users.</param>
    /// <param name="dataExchangeContext">The data exchange context.</param>
    private (bool, HashSet<Guid>) DeactivateUsers
        (
        List<User>? currentUsers,
        HashSet<Guid>? activeUserIds,
        IS4HDataExchangeContext dataExchangeContext
        )
    {
        if ( dataExchangeContext == null )
            throw new ArgumentNullException(nameof(dataExchangeContext));

        HashSet<Guid>? deActivatedUserIds = [];

        try
        {
            // Only active users missing from activeUserIds are selected. Example: if active locals
            // are A, B and C and the received data matched A and C, only B is deactivated.
            // Inactive users are never touched.
            List<User> deactivatedUsers = currentUsers!
                    .Where(user => user is not null && user.IsActive && !activeUserIds!.Contains(user.Id))
                    .ToList();

            foreach ( User deactivatedUser in deactivatedUsers )
            {
                if ( deactivatedUser is null )
                    continue;

                // The flag is cleared before the save. If the save fails, the in-memory object
                // stays inactive, but its Id is not added to the result set.
                deactivatedUser.IsActive = false;

                (bool success, Guid? errorId) = _saveUserService.UpdateUser(deactivatedUser);

                // A failed save is tracked and the loop continues; it does not make the method
                // return false. Only an exception does that.
                if ( success )
                {
                    // A blank LoginId is shown as "n/a" in the tracked message.
                    string userId = !string.IsNullOrWhiteSpace(deactivatedUser.LoginId) ? deactivatedUser.LoginId : "n/a";

                    dataExchangeContext.TrackingService.TrackMessage
                        (
                        dataExchangeContext,
                        EspDataExchangeMessageCategory.UserDeactivated,
                        $"{QuareVel.FieldLabelResources.UserField_LoginName}: {deactivatedUser.LoginName} - {QuareVel.FieldLabelResources.UserField_LoginId}: {userId}"
                        );

                    deActivatedUserIds.Add(deactivatedUser.Id);
                }
                else
                {
                    dataExchangeContext.TrackingService.TrackMessage(
                        dataExchangeContext,
                        EspDataExchangeMessageCategory.UserDeactivationFailure,
                        _userMessageInformationProviderService
                                .GetMessageTextOrDefault(errorId)
                        );
                }
            }
        }
        catch ( Exception ex )
        {
            Logger.Error
                (
                ex,
                "Failure while deactivating user."
                );

            dataExchangeContext.TrackingService.TrackMessage
                (
                dataExchangeContext,
                EspDataExchangeMessageCategory.UserDeactivationFailure,
                FormatWithException
                    (
                    ResourceFiles.EspResources.Esp_UserDeactivationFailure,
                    ex
                    )
                );

            // An exception stops the remaining deactivations; the Ids already deactivated are
            // still returned.
            return (false, deActivatedUserIds);
        }

        return ( true, deActivatedUserIds );
    }

    /// <summary>
    /// Deactivate auto login feature.
    /// </summary>
    private void DeactivateAutoLogin()
    {
        // First we need to load the config.
        var config = _loadUserManagementConfigurationService.Load();

        // The old value is kept so the log line can name the user after the setting is cleared.
        var autologinId = config.AutoLoginUserId;
        // Runs on every call that gets this far, whether or not the auto-login user was part of
        // the received data.
        if (config.AutoLoginUserId is not null)
        {
            // Only if we find autologin set, we will disable it.
            // Otherwise, we should not touch the configuration.
            config.AutoLoginUserId = null;
            // The configuration is saved only when a value was actually cleared, so a run with
            // auto-login already off writes nothing.
            _saveUserManagementConfigurationService.Save(config);
            Logger.Info($"Disabling autologin for user {autologinId}.");
        }
    }
    #endregion
}
