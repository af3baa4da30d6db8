/*
 * Returns the IDs of up to a given number of active users who share the site of a given instrument
 * and are not high-priority, ordered by OrderNumber. Both public methods build one command, with
 * the instrument and site IDs as parameters and the limit written into TOP. They read the ID
 * column through the hash set provider and log and rethrow on failure. Rows come back only if the
 * instrument row matches both the instrument ID and the site ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement.DeviceUsers
{
    internal class LoadInstrumentSiteUsersDataAccessService : ILoadInstrumentSiteUsersDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        public LoadInstrumentSiteUsersDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// For example, with maxNumberOfUsers 5 and eight matching users, the five with the lowest
        /// OrderNumber are returned. With 0, TOP 0 returns no rows.
        /// </summary>
        public HashSet<Guid> LoadInstrumentUsersBySiteId(Guid instrumentId, Guid siteId, int maxNumberOfUsers) 
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {
                var loadCommand = GetLoadCommand(databaseStoreService, instrumentId, siteId, maxNumberOfUsers);
                var hashSetProvider = databaseStoreService.GetHashsetProviderService<Guid>();
                var users = hashSetProvider.Get(loadCommand);

                return users;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while retrieving site users for instrument.");
                throw;
            }
        }
      
        /// <summary>
        /// Same query and error handling as the synchronous method; the token is passed only to the
        /// provider's read.
        /// </summary>
        public async Task<HashSet<Guid>> LoadInstrumentUsersBySiteIdAsync(
            Guid instrumentId, Guid siteId, int maxNumberOfUsers, CancellationToken cancellationToken) 
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {
                var loadCommand = GetLoadCommand(databaseStoreService, instrumentId, siteId, maxNumberOfUsers);
                var hashSetProvider = databaseStoreService.GetHashsetProviderService<Guid>();
                var users = await hashSetProvider.GetAsync(loadCommand, cancellationToken);

                return users;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while retrieving site users for instrument (async).");
                throw;
            }
        }

        /// <summary>
        /// Builds the parameters first, so their ParameterName values can be placed in the WHERE
        /// clause. Both parameters are then attached after the command is created.
        /// </summary>
        private IDbCommand GetLoadCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid instrumentId, Guid siteId, int maxNumberOfUsers)
        {
            var instrumentIdParameter = databaseStoreService.GetDbCommandParameterService()
                .Create(
                    "@Id",
                    instrumentId,
                    false,
                    DatabaseColumnType.Uuid);

            var siteIdParameter = databaseStoreService.GetDbCommandParameterService()
                .Create(
                    "@SiteId",
                    siteId,
                    false,
                    DatabaseColumnType.Uuid);
            
            var stringBuilder = new StringBuilder();
            // maxNumberOfUsers is formatted into the text as an int, so only digits and an
            // optional minus sign can appear there.
            stringBuilder.Append($"SELECT TOP {maxNumberOfUsers} U.ID ");
            stringBuilder.Append(" FROM [Instrument] I");
            // With an inner join, the user filters in the ON clause have the same effect as if
            // they were in WHERE.
            stringBuilder.Append(" INNER JOIN [User] U");
            stringBuilder.Append(" ON U.SiteId = I.SiteId");
            stringBuilder.Append(" AND U.IsActive = 1");
            // This is the opposite of the filter in LoadHighPriorityUsersDataAccessService, so
            // that query and this one never return the same user. Rows with DevicePresence NULL
            // fail the high-priority test and are returned here.
            stringBuilder.Append(" AND (U.DevicePresence IS NULL OR U.DevicePresence != 1)");
            stringBuilder.Append($" WHERE I.ID = {instrumentIdParameter.ParameterName}");
            // Requiring the instrument's own SiteId to equal siteId means that an instrument
            // registered at a different site yields an empty result rather than users of its real
            // site.
            stringBuilder.Append($" AND I.SiteId = {siteIdParameter.ParameterName}");
            stringBuilder.Append(" ORDER BY U.OrderNumber ASC");
            var sql = stringBuilder.ToString();

            var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(sql);
            dbCommand.Connection = databaseStoreService.GetDbConnection();
            dbCommand.Parameters?.Add(instrumentIdParameter);
            dbCommand.Parameters?.Add(siteIdParameter);

            return dbCommand;
        }
    }
}
