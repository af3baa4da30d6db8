/*
 * Deletes a user profile and all of its profile-to-access-permission associations inside one
 * data-store transaction, with a blocking and an async form that follow the same steps. Each
 * delete validates the ID, gets a data-store service from the factory, starts a transaction and
 * runs the prerequisite check: the profile must not be the configured default user profile, and no
 * user may use it. If the check fails, the transaction is rolled back and the check's (false,
 * message ID) result is returned as is. Otherwise every association is deleted before the profile
 * itself, and the transaction is committed. A DataStoreException becomes (false,
 * GeneralDatabaseFailure); any other exception is rolled back, logged and rethrown.
 */
using QuareVel.Assembly.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.ProfileManagement.Services;

/// <summary>
/// Provides service functions in order to delete users profile.
/// </summary>
/// <seealso cref="IDeleteProfileService"/>
internal class DeleteProfileService : IDeleteProfileService
{
    #region Fields

    private readonly ILogger _logger;

    /// <summary>
    /// Holds the factory rather than a data-store service, so each delete call asks it for the
    /// service it uses.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly IDeleteProfileDataAccessService _deleteProfileDataAccessService;

    private readonly IVerifyProfileUsedByUserDataAccessService _verifyProfileUsedByUserDataAccessService;

    private readonly ILoadProfileAccessPermissionAssociationListService _loadProfileAccessPermissionAssociationListService;

    private readonly IDeleteProfileAccessPermissionAssociationService _deleteProfileAccessPermissionAssociationService;

    /// <summary>
    /// Read on every prerequisite check to get the current default user profile ID.
    /// </summary>
    private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserManagementConfigurationService;

    #endregion

    #region Constructor

    /// <summary>
    /// Every dependency is required and a null one throws ArgumentNullException; logFactoryService
    /// is used only to create the logger and is not kept.
    /// </summary>
    public DeleteProfileService(ILogFactoryService logFactoryService,
                                IProvideDataStoreFactoryService dataStoreFactoryService,
                                IDeleteProfileDataAccessService deleteProfileDataAccessService,
                                IVerifyProfileUsedByUserDataAccessService verifyProfileUsedByUserDataAccessService,
                                ILoadConfigurationService<UserManagementConfiguration> loadUserManagementConfigurationService,
                                ILoadProfileAccessPermissionAssociationListService loadProfileAccessPermissionAssociationListService,
                                IDeleteProfileAccessPermissionAssociationService deleteProfileAccessPermissionAssociationService)
    {
        // Checked on its own because this argument is not stored in a field, only used once to
        // create the logger below.
        if (logFactoryService == null) { throw new ArgumentNullException(nameof(logFactoryService)); }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _deleteProfileDataAccessService = deleteProfileDataAccessService ?? throw new ArgumentNullException(nameof(deleteProfileDataAccessService));
        _loadUserManagementConfigurationService = loadUserManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserManagementConfigurationService));
        _verifyProfileUsedByUserDataAccessService = verifyProfileUsedByUserDataAccessService ?? throw new ArgumentNullException(nameof(verifyProfileUsedByUserDataAccessService));
        _loadProfileAccessPermissionAssociationListService = loadProfileAccessPermissionAssociationListService ?? throw new ArgumentNullException(nameof(loadProfileAccessPermissionAssociationListService));
        _deleteProfileAccessPermissionAssociationService = deleteProfileAccessPermissionAssociationService ?? throw new ArgumentNullException(nameof(deleteProfileAccessPermissionAssociationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods

    /// <inheritdoc cref="IDeleteProfileService.DeleteProfile"/>
    public (bool, Guid?) DeleteProfile(Guid profileId)
    {
        // Rejected before any data-store work, so no transaction is opened; the exception is
        // thrown outside the try and so is neither logged nor rolled back.
        if (profileId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(profileId));
        }

        // Obtained before the try so every catch block can roll back on it; if Get itself throws,
        // the exception reaches the caller without logging.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            // Perform deletion of user profile in transaction, including any dependent data base information
            databaseStoreService.StartTransaction((AuditTrailSession)null);

            // Check that profile is not used by any user and currently user related configuration references the profile
            var verificationResult = VerifyDeleteProfilePrerequisitesInDataStore(profileId);
            // Item1 false means Item2 holds the reason, for example
            // DeleteProfileFailedProfileInUseByUser; nothing has been changed yet, and the
            // rollback ends the open transaction before the result is handed back.
            if (!verificationResult.Item1)
            {
                databaseStoreService.Rollback();
                return verificationResult;
            }

            // Load data access permission of profile
            var profileAccessPermissionAssociations = _loadProfileAccessPermissionAssociationListService.Load(profileId);

            // First remove all profile to permission associations, after that remove profile
            foreach (var profileAccessPermissionAssociation in profileAccessPermissionAssociations)
            {
                // Only the success flag of the returned pair is used; its second element is
                // discarded.
                var isDeleted = _deleteProfileAccessPermissionAssociationService.DeleteProfileAccessPermissionAssociation(profileAccessPermissionAssociation).Item1;
                if (!isDeleted)
                {
                    databaseStoreService.Rollback();
                    // This plain Exception is not a DataStoreException, so it reaches the general
                    // catch below, which logs it and rethrows it to the caller.
                    throw new Exception(MessageIdsStringResources.Profile_Delete_DeletionFailure);
                }
            }
            // Delete profile itself
            _deleteProfileDataAccessService.DeleteProfile(profileId);

            // Commit transaction
            databaseStoreService.Commit();

            // Success carries no message ID, so Item2 is null.
            return new(true, null);
        }
        catch (DataStoreException)
        {
            // A data-store failure is turned into a result instead of an exception and is not
            // logged; this catch must stay ahead of catch (Exception), which would otherwise take
            // every exception.
            databaseStoreService.Rollback();
            return new(false, ProfileManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            // Every other failure, including a failed association delete, is rolled back, then
            // logged with the profile ID, and then rethrown with its original stack trace.
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while deleting profile with ID: {profileId}.");
            throw;
        }
    }

    /// <inheritdoc cref="IDeleteProfileService.DeleteProfileAsync" />
    public async Task<(bool, Guid?)> DeleteProfileAsync(Guid profileId, CancellationToken cancellationToken)
    {
        // Same Guid.Empty rule as the blocking form, checked before any awaited work.
        if (profileId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(profileId));
        }

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            // Perform deletion of user profile in transaction, including any dependent data base information
            databaseStoreService.StartTransaction((AuditTrailSession)null);

            // Check that profile is not used by any user and currently user related configuration references the profile
            var verificationResult = await VerifyDeleteProfilePrerequisitesInDataStoreAsync(profileId, cancellationToken);
            // Same early exit as the blocking form: the rollback is called before the failed
            // check's pair is returned.
            if (!verificationResult.Item1)
            {
                databaseStoreService.Rollback();
                return verificationResult;
            }

            // Load data access permission of profile
            var profileAccessPermissionAssociations = await _loadProfileAccessPermissionAssociationListService.LoadAsync(profileId, cancellationToken);

            // First remove all profile to permission associations, after that remove profile
            foreach (var profileAccessPermissionAssociation in profileAccessPermissionAssociations)
            {
                // Null entries in the loaded list are skipped here, while the blocking form passes
                // every entry to the delete service.
                if (profileAccessPermissionAssociation != null)
                {
                    // The pair is deconstructed and its second element discarded; only the flag
                    // decides whether to abort.
                    var (isDeleted, _) = await _deleteProfileAccessPermissionAssociationService.DeleteProfileAccessPermissionAssociationAsync(profileAccessPermissionAssociation, cancellationToken);
                    if (!isDeleted)
                    {
                        databaseStoreService.Rollback();
                        throw new Exception(MessageIdsStringResources.Profile_Delete_DeletionFailure);
                    }
                }
            }

            // Delete profile itself
            await _deleteProfileDataAccessService.DeleteProfileAsync(profileId, cancellationToken);

            // Commit transaction
            databaseStoreService.Commit();

            // Reached only after Commit, so (true, null) always means the profile and its
            // associations are gone.
            return new(true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();
            // Cancellation surfaces as an exception that is not a DataStoreException, so it goes
            // to the general catch below and is rethrown.
            return new(false, ProfileManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while deleting profile with ID: {profileId} async.");
            throw;
        }
    }

    /// <inheritdoc />
    public (bool, Guid?) VerifyDeleteProfilePrerequisitesInDataStore(Guid profileId)
    {
        // Check that default user profile isn't used
        var userManagementConfiguration = _loadUserManagementConfigurationService.Load();
        // The default-profile test comes first, so a profile that is both the default and in use
        // by a user reports DeleteProfileFailedProfileIsDefaultProfile.
        if (userManagementConfiguration.DefaultUserProfileId == profileId)
        {
            return new(false, ProfileManagementMessageIds.DeleteProfileFailedProfileIsDefaultProfile);
        }

        // Check that no user uses the available profile
        var isProfileUsedByAnyUser = _verifyProfileUsedByUserDataAccessService.IsProfileUsedByAnyUser(profileId);
        // This opens no transaction of its own; DeleteProfile calls it inside the one it has
        // already started.
        if (isProfileUsedByAnyUser)
        {
            return new(false, ProfileManagementMessageIds.DeleteProfileFailedProfileInUseByUser);
        }

        // (true, null) lets the caller go on to delete; any false result carries one of the two
        // message IDs above.
        return new(true, null);
    }

    /// <inheritdoc />
    public async Task<(bool, Guid?)> VerifyDeleteProfilePrerequisitesInDataStoreAsync(Guid profileId, CancellationToken cancellationToken)
    {
        // Check that default user profile isn't used
        var userManagementConfiguration = _loadUserManagementConfigurationService.Load();
        // Only the configuration load is synchronous here; the user-usage query below is awaited.
        if (userManagementConfiguration.DefaultUserProfileId == profileId)
        {
            return new(false, ProfileManagementMessageIds.DeleteProfileFailedProfileIsDefaultProfile);
        }

        // Check that no user uses the available profile
        var isProfileUsedByAnyUser = await _verifyProfileUsedByUserDataAccessService.IsProfileUsedByAnyUserAsync(profileId, cancellationToken);
        if (isProfileUsedByAnyUser)
        {
            return new(false, ProfileManagementMessageIds.DeleteProfileFailedProfileInUseByUser);
        }

        // Returns the same pairs as the blocking check, so both delete forms handle them alike.
        return new(true, null);
    }

    #endregion
}
