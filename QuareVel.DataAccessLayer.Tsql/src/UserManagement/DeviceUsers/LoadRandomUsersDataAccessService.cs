/*
 * Fetches the IDs of up to a given number of active users who are not currently marked as present
 * on a device, as a HashSet of Guid, in blocking or async form. Both methods get a started store,
 * build the same text query with GetLoadCommand and read the single ID column through the store's
 * hash-set provider. Errors are logged and rethrown. The selection follows a fixed order: users
 * are sorted by OrderNumber ascending, then most recently modified first, and the top rows are
 * kept.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement.DeviceUsers
{
    internal class LoadRandomUsersDataAccessService : ILoadRandomUsersDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Creates a new instance of the <see cref="LoadRandomUsersDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">A log factory service.</param>
        /// <param name="dataStoreFactoryService">A store factory service.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="logFactoryService"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="dataStoreFactoryService"/> is null.</exception>
        public LoadRandomUsersDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/>
        public HashSet<Guid> Get(int maxUsers)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var loadCommand = GetLoadCommand(databaseStoreService, maxUsers);
                // A HashSet holds each ID once, so the returned count is at most maxUsers.
                var providerService = databaseStoreService.GetHashsetProviderService<Guid>();
                var result = providerService.Get(loadCommand);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while retrieving random user list for instrument.");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<HashSet<Guid>> GetAsync(int maxUsers, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var loadCommand = GetLoadCommand(databaseStoreService, maxUsers);
                var providerService = databaseStoreService.GetHashsetProviderService<Guid>();
                // The token is passed to execution only; command building is synchronous.
                var result = await providerService.GetAsync(loadCommand, cancellationToken);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while retrieving random user list for instrument (async).");
                throw;
            }
        }

        /// <summary>
        /// Creates the load command.
        /// </summary>
        /// <param name="databaseStoreService">A database store service.</param>
        /// <param name="maxNumberOfUsers">The maximum number of users to load.</param>
        /// <returns>A database command.</returns>
        private IDbCommand GetLoadCommand(IProvideDatabaseDataStoreService databaseStoreService, int maxNumberOfUsers)
        {
            var query = new StringBuilder();
            // maxNumberOfUsers is an int interpolated straight into the text, so the SQL receives
            // only an integer literal; with 5, the query begins "SELECT TOP 5". Table and column
            // names here are literals, not looked up through a schema service.
            query.Append($"SELECT TOP {maxNumberOfUsers} U.ID from [User] U");
            query.Append(" WHERE U.IsActive = 1");
            // The explicit NULL test is needed because "!= 1" alone evaluates to unknown for NULL
            // and would drop those rows.
            query.Append(" AND (U.DevicePresence != 1 OR U.DevicePresence IS NULL)"); // This user is not logged in with an instrument at the moment.
            // Ties on OrderNumber are broken by Modified descending: of two users with OrderNumber
            // 1, the one modified later comes first.
            query.Append(" ORDER BY U.OrderNumber ASC, U.Modified DESC");
            var finalQuery = query.ToString();

            var command = databaseStoreService.GetDbCommandCreationService().Create(finalQuery, CommandType.Text, null, null);
            // Only a connection is set on the command; no transaction is attached here.
            command.Connection = databaseStoreService.GetDbConnection();
            return command;
        }
    }
}
