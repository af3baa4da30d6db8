/*
 * Loads one user row from the database, either by its Guid Id or by its login name, with a
 * synchronous and an asynchronous form of each. Every public method asks the data store factory
 * for a started database store. It then has a private helper build a select of all User columns
 * filtered on one column, and reads the rows through an entities provider from that same store.
 * The Id lookups use the Signatures configuration and the full entities provider; the login-name
 * lookups use DependencyRegistrationDataAccessServiceTsql's configuration and the simple provider.
 * Failures inside the try blocks are logged and rethrown unchanged.
 */
using System;
using System.Data;
using System.Linq;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using System.Linq.Expressions;
using QuareVel.UserManagement.Model;
using System.Threading.Tasks;
using System.Threading;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    internal class LoadSingleUserDataAccessService : ILoadSingleUserDataAccessService
    {
        #region Private properties

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        #endregion

        #region Constructors

        public LoadSingleUserDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            // Both dependencies are required; the logger is created from Constants.LoggerName.
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Public methods

        public User LoadUserById(Guid userId)
        {
            // The store is fetched before the try, so a failure here propagates without this
            // method's log entry.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStoreConfigurations);

            try
            {
                var dbCommand = LoadUserByUserId(databaseStoreService, userId);

                var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<User>();
                // ToArray materialises the rows so they can be counted.
                var entities = entitiesProviderService.Get(dbCommand).ToArray();

                var count = entities.Length;

                // Zero rows or more than one row both yield null; for example, two rows sharing
                // the Id give null rather than either row.
                if (count != 1)
                {
                    return null;
                }

                // At this point entities holds exactly one element.
                return entities.FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading user.");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        public async Task<User> LoadUserByIdAsync(Guid userId, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStoreConfigurations);

            try
            {
                var dbCommand = LoadUserByUserId(databaseStoreService, userId);

                var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<User>();
                var entities = await entitiesProviderService.GetAsync(dbCommand, cancellationToken);

                // Returns the first entity, or null when the query returned none.
                return entities.FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading user.");
                throw;
            }
        }

        public User LoadUserByLoginName(String loginName)
        {
            // Whitespace-only names such as "  " are rejected with ArgumentNullException, not only
            // null.
            if (String.IsNullOrWhiteSpace(loginName))
            {
                throw new ArgumentNullException(nameof(loginName));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var dbCommand = LoadUser(databaseStoreService, loginName);

                var entitiesProviderService = databaseStoreService.GetSimpleEntitiesProviderService<User>();
                var entities = entitiesProviderService.Get(dbCommand).ToArray();

                var count = entities.Length;

                if (count != 1)
                {
                    return null;
                }

                return entities.FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading user.");
                throw;
            }
        }

        public async Task<User> LoadUserByLoginNameAsync(String loginName, CancellationToken cancellationToken)
        {
            if (String.IsNullOrWhiteSpace(loginName))
            {
                throw new ArgumentNullException(nameof(loginName));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var dbCommand = LoadUser(databaseStoreService, loginName);

                var entitiesProviderService = databaseStoreService.GetSimpleEntitiesProviderService<User>();
                // The awaited sequence is materialised so the exactly-one rule below applies, as
                // in the synchronous overload.
                var entities = (await entitiesProviderService.GetAsync(dbCommand, cancellationToken)).ToArray();

                var count = entities.Length;

                if (count != 1)
                {
                    return null;
                }

                return entities.FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading user.");
                throw;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds a select of all user columns filtered by the login name.
        /// </summary>
        private IDbCommand LoadUser(
            IProvideDatabaseDataStoreService databaseStoreService,
            String loginName)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            // The helper repeats the caller's check, so the rule still holds if it is called from
            // elsewhere in this class.
            if (String.IsNullOrWhiteSpace(loginName))
            {
                throw new ArgumentNullException(nameof(loginName));
            }

            var dmlService = databaseStoreService.GetDataManipulationService<User>();
            // UseAllColumns selects every mapped User column, and the lambda names the LoginName
            // column whose value must equal loginName; GetSelectCommand receives the same store
            // the caller then reads from.
            var dbCommand = dmlService.UseAllColumns().WhereColumnValue(u => u.LoginName, loginName).GetSelectCommand(databaseStoreService);

            return dbCommand;
        }

        private IDbCommand LoadUserByUserId(
            IProvideDatabaseDataStoreService databaseStoreService,
            Guid userId)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            var dmlService = databaseStoreService.GetDataManipulationService<User>();
            // Same shape as LoadUser but filtered on the Id column; only the store is checked for
            // null.
            var dbCommand = dmlService.UseAllColumns().WhereColumnValue(u => u.Id, userId).GetSelectCommand(databaseStoreService);

            return dbCommand;
        }

        #endregion
    }
}
