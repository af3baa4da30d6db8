/*
 * Decides whether administrative access still exists by asking the user-id data access service for
 * two lists. The first holds users with the add-and-edit-users permission and the second users
 * with the add-and-edit-profiles permission. The answer is true only when both lists are
 * non-empty, which does not require a single user to hold both permissions. The sync and async
 * methods each get their own data store service from the factory, run both reads inside it,
 * commit, and only then evaluate the result. Any failure is rolled back, logged and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Provides functionality for verifying that an active administrative user account exists.
    /// </summary>
    internal class ActiveAdministrativeUserAccountVerificationService : IVerifyActiveAdministrativeUserAccountService
    {
        /// <summary>
        /// This logger is created once in the constructor under the shared user-management logger
        /// name.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ILoadUserIdsByProfileAccessPermissionService _loadUserIdsService;

        public ActiveAdministrativeUserAccountVerificationService(ILogFactoryService logFactoryService,
                                                                    IProvideDataStoreFactoryService dataStoreFactoryService,
                                                                    ILoadUserIdsByProfileAccessPermissionService loadUserIdsService)
        {
            // The log factory is only used to create the logger and is not stored, so it is
            // checked explicitly instead of with a null-coalescing assignment.
            ArgumentNullException.ThrowIfNull(logFactoryService);

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadUserIdsService = loadUserIdsService ?? throw new ArgumentNullException(nameof(loadUserIdsService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public bool IsAnyAdministrativeUserAccountActive()
        {
            // A data store service is obtained per call for the named data-store configuration and
            // is not kept in a field.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.Start();

                var usersWithUserChangePermission = _loadUserIdsService.Load(UserProfileManagementPermissions.AddAndEditUsers, true); // currently manually we overwrite the IncludeCleanupUser setting as this method is only used for validating / degrading individual administrative functions.
                var usersWithProfileChangePermission = _loadUserIdsService.Load(UserProfileManagementPermissions.AddAndEditProfiles, true);

                databaseStoreService.Commit();

                // Both loads have already run before this line, so every check costs two queries.
                // For example, three users with user-edit rights and none with profile-edit rights
                // yields false.
                return usersWithProfileChangePermission.Any() && usersWithUserChangePermission.Any();
            }
            catch (Exception ex)
            {
                // The session is rolled back before the exception propagates. The bare throw keeps
                // the original stack trace for the caller.
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while loading active administrative users.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<bool> IsAnyAdministrativeUserAccountActiveAsync(CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.Start();

                // The token reaches both loads. A cancellation surfaces as an exception in the
                // catch below, so it is rolled back and logged like any other failure.
                var usersWithUserChangePermission = await _loadUserIdsService.LoadAsync(UserProfileManagementPermissions.AddAndEditUsers, true, cancellationToken); // currently manually we overwrite the IncludeCleanupUser setting as this method is only used for validating / degrading individual administrative functions.
                var usersWithProfileChangePermission = await _loadUserIdsService.LoadAsync(UserProfileManagementPermissions.AddAndEditProfiles, true, cancellationToken);

                databaseStoreService.Commit();

                return usersWithProfileChangePermission.Any() && usersWithUserChangePermission.Any();
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while loading active administrative users (async).");
                throw;
            }
        }
    }
}
