/*
 * Returns the IDs of active users whose DevicePresence is 1, ordered by OrderNumber. GetUserIds
 * and GetUserIdsAsync build the same fixed, parameterless query. They read the single ID column
 * through the data store's hash set provider for Guid, and on failure they log the error and
 * rethrow it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement.DeviceUsers
{
    internal class LoadHighPriorityUsersDataAccessService : ILoadHighPriorityUsersDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        public LoadHighPriorityUsersDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// A data store service is started for each call. No instance state is kept apart from the
        /// logger and the factory.
        /// </summary>
        public IEnumerable<Guid> GetUserIds() 
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {
                var loadCommand = GetLoadCommand(databaseStoreService);
                // The provider reads the first column of each row as a Guid and returns the
                // collection.
                var hashsetProvider = databaseStoreService.GetHashsetProviderService<Guid>();
                var ids = hashsetProvider.Get(loadCommand);

                return ids;
            }
            catch (Exception exception)
            {
                // Logged and rethrown with a bare throw, so callers get the original exception and
                // stack trace.
                _logger.Error(exception, "Failure while retrieving high priority users.");
                throw;
            }
        }

        /// <summary>
        /// Same query and handling as GetUserIds; the token is passed only to the provider's read.
        /// </summary>
        public async Task<IEnumerable<Guid>> GetUserIdsAsync(CancellationToken cancellationToken) 
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {
                var loadCommand = GetLoadCommand(databaseStoreService);
                var hashsetProvider = databaseStoreService.GetHashsetProviderService<Guid>();
                var ids = await hashsetProvider.GetAsync(loadCommand, cancellationToken);

                return ids;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while retrieving high priority users (async).");
                throw;
            }
        }

        /// <summary>
        /// Table and column names are written as literals rather than taken from the User schema.
        /// Renaming User, ID, IsActive, DevicePresence or OrderNumber in the database means editing
        /// this string.
        /// </summary>
        private System.Data.IDbCommand GetLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("SELECT U.ID from [User] U");
            stringBuilder.Append(" WHERE U.IsActive = 1");
            // A row whose DevicePresence is NULL fails this equality, because a comparison with
            // NULL is never true, so such users are left out.
            stringBuilder.Append("   AND U.DevicePresence = 1");
            stringBuilder.Append(" ORDER BY U.OrderNumber ASC");
            var sql = stringBuilder.ToString();

            var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(sql);
            // Only the connection is set; this command gets no transaction.
            dbCommand.Connection = databaseStoreService.GetDbConnection();
            return dbCommand;
        }
    }
}
