/*
 * Checks whether any user row references a facility by counting the rows of the user table whose
 * FacilityId column equals a parameter. The table and column names come from a schema service
 * resolved in the constructor. Initialize loads the user table's schema lazily, once per instance,
 * and stores it in _userTable, which GetQueryCommand reads, so Initialize must run first on every
 * call. The sync and async methods differ only in how the scalar query is run. Failures are logged
 * and rethrown.
 */
using System;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement
{
    /// <summary>
    /// Answers whether any user row still references the given facility through its FacilityId
    /// column.
    /// </summary>
    internal class VerifyFacilityUsedByUserDataAccessService
        : IVerifyFacilityUsedByUserDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideSchemaInformationService _schemaInformationService;
        private readonly IProvideStringExtensionsService _stringService;
        /// <summary>
        /// Null until the first successful Initialize call; after that it is read without taking
        /// the lock.
        /// </summary>
        private IDatabaseTable _userTable;
        private bool _isInitialized;
        private readonly object _initializationLocker = new object();

        public VerifyFacilityUsedByUserDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ITypeResolverService typeResolverService,
            IProvideStringExtensionsService stringService)
        {
            if (typeResolverService == null) throw new ArgumentNullException(nameof(typeResolverService));
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
            // The schema service is resolved once, keyed by the data store configuration, so that
            // it matches the store used for the queries.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public bool IsFacilityUsedByAnyUser(Guid facilityId)
        {
            var dataBaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                // Must come before GetQueryCommand, which reads _userTable to get the table and
                // column names.
                Initialize();

                var command = GetQueryCommand(dataBaseStoreService, facilityId);
                var commandExecutionService = dataBaseStoreService.GetDbCommandExecutionService();
                // Any non-zero count means at least one user is assigned.
                var numberOfUsers = (int)(commandExecutionService.ExecuteScalar(command) ?? 0);
                return numberOfUsers != 0;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while querying number of site by device.");
                throw;
            }
        }

        /// <summary>
        /// Initialize still runs synchronously here; only the count query is awaited.
        /// </summary>
        public async Task<bool> IsFacilityUsedByAnyUserAsync(
            Guid facilityId,
            CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                Initialize();

                var command = GetQueryCommand(databaseStoreService, facilityId);
                var commandExecutionService = databaseStoreService.GetDbCommandExecutionService();
                // COUNT(*) returns an int, so the result is unboxed directly, and a null result
                // counts as 0. For example, a count of 3 returns true and a count of 0 returns
                // false.
                var numberOfUsers = (int)(await commandExecutionService.ExecuteScalarAsync(command, cancellationToken) ?? 0);
                return numberOfUsers != 0;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while querying number of site by device async.");
                throw;
            }
        }

        private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid facilityId)
        {
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));

            const string where = "WHERE";
            // The parameter name is built from the SiteId column but is compared against
            // FacilityId in the WHERE clause; only its name comes from SiteId.
            var facilityIdParameter = databaseStoreService.GetDbCommandParameterService().Create(
                $"{where}{_userTable.Columns[nameof(User.SiteId)].Name}",
                facilityId);

            const string aliasS = "S";

            var sb = new StringBuilder();

            sb.Append($"SELECT COUNT(*)");
            sb.Append($" FROM [{_userTable.Name}] as {aliasS}");
            // Columns are looked up by the User property name, and the table's own column name is
            // written into the SQL text.
            sb.Append($" WHERE {aliasS}.{_userTable.Columns[nameof(User.FacilityId)].Name} = {facilityIdParameter.ParameterName}");

            var commandString = _stringService.TrimWhiteSpaces(sb.ToString());

            var command = databaseStoreService.GetDbCommandCreationService().Create(
                commandString,
                CommandType.Text,
                null,
                null,
                facilityIdParameter
                );

            // Binding to the store's transaction lets the count include user rows written earlier
            // in the same open transaction.
            command.Connection = databaseStoreService.GetDbConnection();
            command.Transaction = databaseStoreService.GetDbTransaction();
            return command;
        }

        /// <summary>
        /// Same double-checked lazy schema load as the facility code check; the user table is
        /// resolved once per instance.
        /// </summary>
        private void Initialize()
        {
            // Fast path: once initialized, calls skip the lock.
            if (_isInitialized) { return; }

            lock (_initializationLocker)
            {
                // Checked again inside the lock, so when several callers arrive first at the same
                // time, only one of them performs the schema lookup.
                if (_isInitialized) { return; }

                _userTable = _schemaInformationService[typeof(User)];

                // Set only after _userTable has been assigned; if the lookup throws, the flag
                // stays false and the next call tries again.
                _isInitialized = true;
            }
        }
    }
}
