/*
 * Loads users through the user-list data access service, each call inside its own data store
 * session from the factory: Start, read, Commit, with Rollback on failure. Load and LoadAsync
 * return the users directly and treat every failure as fatal, logging and rethrowing it. LoadByIds
 * and LoadByIdsAsync wrap the users in a DtoBusinessResultEntities with a success flag. They turn
 * a DataStoreException into a failed result carrying DataStoreLoadFailure and rethrow only other
 * exceptions.
 */
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Provides functionality for load user service.
    /// </summary>
    internal class LoadUsersService : ILoadUserListService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// This data access service serves both the whole or active-only list and the lookup by
        /// ids.
        /// </summary>
        private readonly ILoadUserListDataAccessService _loadUserListDataAccessService;

        public LoadUsersService(ILogFactoryService logFactoryService,
                                IProvideDataStoreFactoryService dataStoreFactoryService,
                                ILoadUserListDataAccessService loadUserListDataAccessService)
        {
            ArgumentNullException.ThrowIfNull(logFactoryService);

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadUserListDataAccessService = loadUserListDataAccessService ?? throw new ArgumentNullException(nameof(loadUserListDataAccessService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public IEnumerable<User> Load(bool loadActiveUsersOnly)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            // The variable is declared outside the try so it can be returned after the catch. It
            // is only returned when the commit succeeded, because the catch always rethrows.
            IEnumerable<User> users;
            try
            {
                databaseStoreService.Start();

                // The flag is passed through unchanged; true restricts the read to active users.
                users = _loadUserListDataAccessService.LoadUsers(loadActiveUsersOnly);

                databaseStoreService.Commit();
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while loading complete user list.");
                throw;
            }
            return users;
        }

        /// <inheritdoc />
        public async Task<IEnumerable<User>> LoadAsync(bool loadActiveUsersOnly, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.Start();

                var users = await _loadUserListDataAccessService.LoadUsersAsync(loadActiveUsersOnly, cancellationToken);

                databaseStoreService.Commit();

                // This returns inside the try after Commit instead of through an outer variable as
                // Load does, with the same effect.
                return users;
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while loading complete user list async.");
                throw;
            }
        }

        /// <inheritdoc />
        public DtoBusinessResultEntities<User> LoadByIds(IEnumerable<Guid> userIds)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.Start();

                // No check of userIds happens here; null, empty or duplicate ids are left to the
                // data access service.
                var users = _loadUserListDataAccessService.LoadUsers(userIds);

                databaseStoreService.Commit();

                return new DtoBusinessResultEntities<User>(true, users);
            }
            catch (DataStore.Contracts.Model.DataStoreException ex)
            {
                // Data store failures are rolled back, logged and reported as a result rather than
                // thrown, so callers must check the success flag. A DataStoreException from the
                // read yields false with DataStoreLoadFailure.
                databaseStoreService.Rollback();

                _logger.Error(ex, $"Data store failure while loading users.");

                return new DtoBusinessResultEntities<User>(false, UserManagementMessageIds.DataStoreLoadFailure);
            }
            catch (Exception ex)
            {
                // Any other exception is treated as unexpected: it is rolled back, logged and
                // rethrown.
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while loading users.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<DtoBusinessResultEntities<User>> LoadByIdsAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.Start();

                // A cancelled read surfaces as an exception from the await and falls to one of the
                // catches below, both of which roll back the session.
                var users = await _loadUserListDataAccessService.LoadUsersAsync(userIds, cancellationToken);

                databaseStoreService.Commit();

                return new DtoBusinessResultEntities<User>(true, users);
            }
            catch (DataStore.Contracts.Model.DataStoreException ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, $"Data store failure while loading users.");

                return new DtoBusinessResultEntities<User>(false, UserManagementMessageIds.DataStoreLoadFailure);
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while loading users.");
                throw;
            }
        }
    }
}
