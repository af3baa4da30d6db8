/*
 * Rebuilds the signed-in user's authentication information from the data store and hands it to the
 * setup service. It reads the current session record, reloads the user, the profile, the profile's
 * optional hierarchy level and its access permissions, then builds a new
 * AuthenticationUserInformation from them. Reload and ReloadAsync take the same steps, and each
 * runs them inside one transaction on a data store fetched per call. Missing or incomplete data
 * returns an unsuccessful DtoBusinessEntity instead of throwing. Exceptions are logged, the
 * transaction is rolled back and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.UserManagement.Services.Authentication
{
    internal class ReloadUserAuthenticationInformationService : IReloadAuthenticationInformationService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IUserManagementSystemInformationService _userManagementSystemInformationService;
        private readonly ISetupUserManagementSystemInformationService _setupUserManagementSystemInformationService;
        private readonly ILoadUserListService _loadUsersService;
        private readonly ILoadProfileListService _loadUserProfileService;
        private readonly ILoadAccessPermissionAssociationsDataAccessService _loadAccessPermissionsService;
        private readonly ILoadUserProfileHierarchyLevelListService _loadUserProfileHierarchyLevelListService;

#pragma warning disable CS8618
        /// <summary>
        /// Every dependency is required and a null one throws ArgumentNullException. The log
        /// factory is not kept; it is only used to create _logger.
        /// </summary>
        public ReloadUserAuthenticationInformationService(ILogFactoryService logFactoryService,
                IProvideDataStoreFactoryService dataStoreFactoryService,
                IUserManagementSystemInformationService userManagementSystemInformationService,
                ISetupUserManagementSystemInformationService setupUserManagementSystemInformationService,
                ILoadUserListService loadUsersService,
                ILoadProfileListService loadUserProfileService,
                ILoadAccessPermissionAssociationsDataAccessService loadAccessPermissionsService,
                ILoadUserProfileHierarchyLevelListService loadUserProfileHierarchyLevelListService)
        {
            // The log factory cannot use the ?? pattern like the others because no field receives
            // it; it is checked here so the Create call at the end cannot hit null.
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _userManagementSystemInformationService = userManagementSystemInformationService ?? throw new ArgumentNullException(nameof(userManagementSystemInformationService));
            _setupUserManagementSystemInformationService = setupUserManagementSystemInformationService ?? throw new ArgumentNullException(nameof(setupUserManagementSystemInformationService));
            _loadUsersService = loadUsersService ?? throw new ArgumentNullException(nameof(loadUsersService));
            _loadUserProfileService = loadUserProfileService ?? throw new ArgumentNullException(nameof(loadUserProfileService));
            _loadAccessPermissionsService = loadAccessPermissionsService ?? throw new ArgumentNullException(nameof(loadAccessPermissionsService));
            _loadUserProfileHierarchyLevelListService = loadUserProfileHierarchyLevelListService ?? throw new ArgumentNullException(nameof(loadUserProfileHierarchyLevelListService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }
#pragma warning restore CS8618

        /// <summary>
        /// Returns DtoBusinessEntity(false) when the session record, user or profile is missing or
        /// incomplete. Otherwise it returns the setup service's result. Exceptions from the loaders
        /// or the setup call are rethrown after rollback.
        /// </summary>
        public DtoBusinessEntity Reload()
        {
            // Starts as true, so every normal exit commits in the finally block, including the
            // early unsuccessful returns. Only the catch block sets it to false and causes a
            // rollback.
            var transactionCompleted = true;
            // A fresh data store service is taken from the factory on each call, and this same
            // instance is committed or rolled back in finally.
            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // The transaction is opened before any load, so all reads below run inside it.
                dataStoreService.StartTransaction();

                // The session information already held in memory supplies the user id, profile id
                // and login timestamp for the rebuilt record.
                var userManagementSystemInformation = _userManagementSystemInformationService.AuthenticationUserInformation;

                // With no session record, or with an empty profile id, there is nothing to reload,
                // so the call reports failure without touching the loaders.
                if ((userManagementSystemInformation == null) ||
                    (userManagementSystemInformation.UserId == null) ||
                    (userManagementSystemInformation.ProfileId == Guid.Empty))
                {
                    return new DtoBusinessEntity(false);
                }

                // The user is loaded through the list API by wrapping the single id in a
                // one-element list.
                var dtoUsers = _loadUsersService.LoadByIds(new List<Guid> { userManagementSystemInformation.UserId });

                if (!dtoUsers.IsOperationSuccessful || (!dtoUsers.Entities.Any()))
                {
                    return new DtoBusinessEntity(false);
                }

                // Only the first returned entity is used; any further matches are ignored.
                var user = dtoUsers.Entities.FirstOrDefault();

                // A login name or language that is empty or only whitespace, such as " ", counts
                // as missing and fails the reload.
                if (user == null || string.IsNullOrWhiteSpace(user.LoginName) ||
                    string.IsNullOrWhiteSpace(user.Language))
                {
                    return new DtoBusinessEntity(false);
                }

                var userProfile = _loadUserProfileService.Load(userManagementSystemInformation.ProfileId);

                // A profile without a usable name is treated the same as a missing profile.
                if (userProfile == null || String.IsNullOrWhiteSpace(userProfile.Name))
                {
                    return new DtoBusinessEntity(false);
                }

                // The hierarchy level is optional. When the profile has no level id, this stays
                // null and a null Level is passed to the new record.
                UserProfileHierarchyLevel? userProfileHierarchyLevel = null;
                if (userProfile.UserProfileHierarchyLevelId != null)
                {
                    userProfileHierarchyLevel = _loadUserProfileHierarchyLevelListService.Load(userProfile.UserProfileHierarchyLevelId.Value);
                }

                // The loaded associations are put into a list at once, so the reads happen here
                // inside the open transaction.
                var profileAccessPermissions = _loadAccessPermissionsService.Load(userManagementSystemInformation.ProfileId).ToList();

                // Null associations are dropped before they are turned into a dictionary keyed by
                // AccessPermissionId. Two associations with the same id make ToDictionary throw
                // ArgumentException, which takes the catch path: logged, rolled back and rethrown.
                var authenticationUserInformation = new AuthenticationUserInformation(user.Id, user.LoginName, user.FullName,
                    user.Language, userManagementSystemInformation.LoginTimeStamp, null, //Is AcceptedIPAdress
                    userProfile.Id, userProfile.Name,
                    profileAccessPermissions.Where(ap => ap != null)
                    .ToDictionary(ap => ap.AccessPermissionId, ap => ap.AccessPermissionFlag), userProfileHierarchyLevel?.Level);

                // The setup service's outcome becomes the success flag of the returned entity.
                var result = _setupUserManagementSystemInformationService.SetupAuthenticationUserInformation(authenticationUserInformation);

                return new DtoBusinessEntity(result);
            }
            catch (Exception ex)
            {
                // Marking the transaction as failed here makes finally roll back instead of
                // commit. The bare throw keeps the original stack trace.
                transactionCompleted = false;
                _logger.Error(ex, "Failure while refreshing user authentication information.");
                throw;
            }
            finally
            {
                // Runs after every return and after the rethrow, so the transaction is always
                // closed one way or the other.
                if (transactionCompleted)
                {
                    dataStoreService.Commit();
                }
                else
                {
                    dataStoreService.Rollback();
                }
            }
        }

        /// <summary>
        /// Same steps as Reload, but the cancellation token is passed to each loader. It is not
        /// passed to the transaction calls or to the setup service. A cancellation exception from a
        /// loader is logged, rolled back and rethrown like any other failure.
        /// </summary>
        public async Task<DtoBusinessEntity> ReloadAsync(CancellationToken cancellationToken)
        {
            var transactionCompleted = true;
            // As in Reload, a separate data store instance is fetched for this call.
            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                dataStoreService.StartTransaction();

                var userManagementSystemInformation = _userManagementSystemInformationService.AuthenticationUserInformation;

                if ((userManagementSystemInformation == null) ||
                    (userManagementSystemInformation.UserId == null) ||
                    (userManagementSystemInformation.ProfileId == Guid.Empty))
                {
                    return new DtoBusinessEntity(false);
                }

                // The single user id is wrapped in a list for the list-based loader.
                var dtoUsers = await _loadUsersService.LoadByIdsAsync(new List<Guid> { userManagementSystemInformation.UserId }, cancellationToken);

                if (!dtoUsers.IsOperationSuccessful || (!dtoUsers.Entities.Any()))
                {
                    return new DtoBusinessEntity(false);
                }

                var user = dtoUsers.Entities.FirstOrDefault();

                if (user == null || string.IsNullOrWhiteSpace(user.LoginName) ||
                    string.IsNullOrWhiteSpace(user.Language))
                {
                    return new DtoBusinessEntity(false);
                }

                var userProfile = await _loadUserProfileService.LoadAsync(userManagementSystemInformation.ProfileId, cancellationToken);

                if (userProfile == null || String.IsNullOrWhiteSpace(userProfile.Name))
                {
                    return new DtoBusinessEntity(false);
                }

                UserProfileHierarchyLevel? userProfileHierarchyLevel = null;
                if (userProfile.UserProfileHierarchyLevelId != null)
                {
                    // Only awaited when the profile has a level id; otherwise the level stays
                    // null.
                    userProfileHierarchyLevel =
                        await _loadUserProfileHierarchyLevelListService.LoadAsync(
                            userProfile.UserProfileHierarchyLevelId.Value, cancellationToken);
                }

                // The awaited result is put into a list right away so every permission row is read
                // before the dictionary is built.
                var profileAccessPermissions =
                    (await _loadAccessPermissionsService.LoadAsync(userManagementSystemInformation.ProfileId,
                        cancellationToken)).ToList();

                var authenticationUserInformation = new AuthenticationUserInformation(user.Id, user.LoginName, user.FullName,
                    user.Language, userManagementSystemInformation.LoginTimeStamp, null, //Is AcceptedIPAdress
                    userProfile.Id, userProfile.Name,
                    profileAccessPermissions.Where(ap => ap != null)
                    .ToDictionary(ap => ap.AccessPermissionId, ap => ap.AccessPermissionFlag), userProfileHierarchyLevel?.Level);

                // The setup call is synchronous even in this async path, and its outcome becomes
                // the returned success flag.
                var result = _setupUserManagementSystemInformationService.SetupAuthenticationUserInformation(authenticationUserInformation);

                return new DtoBusinessEntity(result);
            }
            catch (Exception ex)
            {
                transactionCompleted = false;
                _logger.Error(ex, "Failure while refreshing user authentication information.");
                throw;
            }
            finally
            {
                // As in Reload, this commits after normal or early returns and rolls back only
                // when the catch block ran.
                if (transactionCompleted)
                {
                    dataStoreService.Commit();
                }
                else
                {
                    dataStoreService.Rollback();
                }
            }
        }
    }
}
