/*
 * Answers whether any user row references a profile by counting user rows with that ProfileId. The
 * user table's name and columns come from a schema information service resolved in the
 * constructor. They are looked up once per instance, on the first call, under a double-checked
 * lock. Each public method calls Initialize, builds a one-parameter COUNT query, runs it as a
 * scalar, treats a null result as 0 and returns true for any non-zero count.
 */
using System;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.UserManagement;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    internal class VerifyProfileUsedByUserDataAccessService : IVerifyProfileUsedByUserDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideSchemaInformationService _schemaInformationService;
        private readonly IProvideStringExtensionsService _stringService;

        /// <summary>
        /// Null until Initialize runs. GetQueryCommand reads it, so Initialize must be called
        /// first.
        /// </summary>
        private IDatabaseTable _userTable;
        private readonly object _initializationLocker = new object();
        /// <summary>
        /// Set to true only after _userTable has been assigned, so a true value means the table is
        /// available.
        /// </summary>
        private bool _isInitialized;

        public VerifyProfileUsedByUserDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ITypeResolverService typeResolverService,
            IProvideStringExtensionsService stringService)
        {

            if (typeResolverService == null) throw new ArgumentNullException(nameof(typeResolverService));
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
            // Resolved with the same data store configuration key used to start the data store, so
            // the schema matches the database being queried.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public bool IsProfileUsedByAnyUser(Guid profileId)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {
                // Must come before GetQueryCommand, which dereferences _userTable.
                Initialize();

                var query = GetQueryCommand(databaseStoreService, profileId);

                var executionService = databaseStoreService.GetDbCommandExecutionService();
                // COUNT(*) returns an int in T-SQL. A null scalar becomes 0, so for example three
                // matching users give 3 and true, and none give 0 and false.
                var result = (int?)executionService.ExecuteScalar(query) ?? 0;

                return result != 0;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while querying number of users by profile.");
                throw;
            }
        }
     
        /// <summary>
        /// Same steps as IsProfileUsedByAnyUser; the token is passed only to the scalar execution.
        /// </summary>
        public async Task<bool> IsProfileUsedByAnyUserAsync(Guid profileId, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {
                Initialize();

                var query = GetQueryCommand(databaseStoreService, profileId);

                var executionService = databaseStoreService.GetDbCommandExecutionService();
                var result = (int?)await executionService.ExecuteScalarAsync(query, cancellationToken) ?? 0;

                return result != 0;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while querying number of users by profile async.");
                throw;
            }
        }

        private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid profileId)
        {
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));

            // The parameter service gets "WHERE" followed by the schema's ProfileId column name
            // (for example WHEREProfileId). The SQL then uses the ParameterName of the created
            // parameter, so the query text and the parameter always match.
            var profileIdParameterPrefix = "WHERE";
            var profileIdParameter = databaseStoreService.GetDbCommandParameterService()
                .Create(
                    profileIdParameterPrefix + _userTable.Columns["ProfileId"].Name,
                    profileId, 
                    false, 
                    DatabaseColumnType.Uuid);

            var u = "U";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("SELECT COUNT(*)"
            );
            stringBuilder.Append($" FROM [{_userTable.Name}] as {u}");
            stringBuilder.Append($" WHERE {u}.{_userTable.Columns["ProfileId"].Name}" +
                                 $" = {profileIdParameter.ParameterName}"
            );
            var sql = _stringService.TrimWhiteSpaces(stringBuilder.ToString());

            // The parameter goes straight to Create. This command is bound to both the connection
            // and the current transaction of the data store.
            var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(sql, parameters: profileIdParameter);
            dbCommand.Connection = databaseStoreService.GetDbConnection();
            dbCommand.Transaction = databaseStoreService.GetDbTransaction();

            return dbCommand;
        }

        /// <summary>
        /// Double-checked initialisation: the first check avoids taking the lock once the table is
        /// known, and the second check inside the lock stops a thread that waited from looking it
        /// up again.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized) return;

            lock (_initializationLocker)
            {
                if (_isInitialized) return;

                _userTable = _schemaInformationService[typeof(User)];

                _isInitialized = true;
            }
        }
    }
}
