/*
 * Reports whether a facility code is already used by a facility other than the one given by
 * ownerId. The synchronous and asynchronous methods follow the same steps. Each starts a database
 * data store, then makes sure the Facility table schema is cached through Initialize. It next
 * builds a COUNT(*) command, runs it as a scalar, and returns true when the count is not zero. The
 * schema is looked up once per instance behind a double-checked lock. GetQueryCommand reads the
 * cached table, so Initialize must run before it. Errors are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.FacilityManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement
{
    internal class VerifyDuplicateFacilityCodeDataAccessService
        : IVerifyDuplicateFacilityCodeDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The schema service is not injected directly but resolved from the type resolver with the
        /// data store configuration key.
        /// </summary>
        private readonly IProvideSchemaInformationService _schemaInformationService;
        private readonly IProvideStringExtensionsService _stringService;
        /// <summary>
        /// Stays null until Initialize has run; every column and table name in the query comes from
        /// it.
        /// </summary>
        private IDatabaseTable _facilityTable;
        private bool _isInitialized;
        private readonly object _initializationLocker = new object();

        public VerifyDuplicateFacilityCodeDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ITypeResolverService typeResolverService,
            IProvideStringExtensionsService stringService)
        {
            if (typeResolverService == null) throw new ArgumentNullException(nameof(typeResolverService));
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// When ownerId has a value, the row whose Id equals it is left out of the count, so a
        /// facility's own current code is not reported as a duplicate of itself.
        /// </summary>
        public bool IsFacilityCodeDuplicate(string facilityCode, Guid? ownerId)
        {
            var dataBaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                // This must come before GetQueryCommand, which dereferences _facilityTable.
                Initialize();

                var command = GetQueryCommand(dataBaseStoreService, facilityCode, ownerId);
                var commandExecutionService = dataBaseStoreService.GetDbCommandExecutionService();
                // A null scalar is treated as a count of 0. For example, one other facility with
                // the same code gives 1, and the method returns true.
                var numberOfFacilityCodes = (int)(commandExecutionService.ExecuteScalar(command) ?? 0);
                return numberOfFacilityCodes != 0;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while querying number of facility by facility code.");
                throw;
            }
        }

        public async Task<bool> IsFacilityCodeDuplicateAsync(
            string facilityCode,
            Guid? ownerId,
            CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                Initialize();

                var command = GetQueryCommand(databaseStoreService, facilityCode, ownerId);
                var commandExecutionService = databaseStoreService.GetDbCommandExecutionService();
                var numberOfFacilityCodes = (int)(await commandExecutionService.ExecuteScalarAsync(command, cancellationToken) ?? 0);
                return numberOfFacilityCodes != 0;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while querying number of facility by facility code async.");
                throw;
            }
        }

        private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, string facilityCode, Guid? ownerId)
        {
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));
            // A null code is rejected. An empty string is still allowed and is compared against
            // stored codes as it is.
            if (facilityCode == null) throw new ArgumentNullException(nameof(facilityCode));

            IDbDataParameter ownerDataParameter = null;
            var parameters = new List<IDbDataParameter>();

            const string where = "WHERE";
            // The parameter name is "WHERE" plus the column name, for example "WHERECode", which
            // keeps it distinct from the owner parameter built the same way from the Id column.
            var codeDataParameter = databaseStoreService.GetDbCommandParameterService().Create(
                $"{where}{_facilityTable.Columns[nameof(Facility.Code)].Name}",
                facilityCode);
            parameters.Add(codeDataParameter);

            // ownerDataParameter stays null when ownerId has no value. The AND clause below reads
            // it only under the same condition.
            if (ownerId.HasValue)
            {
                ownerDataParameter = databaseStoreService.GetDbCommandParameterService().Create(
                    $"{where}{_facilityTable.Columns[nameof(Facility.Id)].Name}",
                    ownerId);
                parameters.Add(ownerDataParameter);
            }

            const string aliasF = "F";

            var sb = new StringBuilder();

            sb.Append($"SELECT COUNT(*)");
            // Only the table name is wrapped in brackets; the column names are inserted as the
            // schema returns them.
            sb.Append($" FROM [{_facilityTable.Name}] as {aliasF}");
            sb.Append($" WHERE {aliasF}.{_facilityTable.Columns[nameof(Facility.Code)].Name} = {codeDataParameter.ParameterName}");
            if (ownerId.HasValue)
            {
                sb.Append($" AND {aliasF}.{_facilityTable.Columns[nameof(Facility.Id)].Name} <> {ownerDataParameter.ParameterName}");
            }

            var commandString = _stringService.TrimWhiteSpaces(sb.ToString());

            var command = databaseStoreService.GetDbCommandCreationService().Create(
                commandString,
                CommandType.Text,
                null,
                null,
                parameters.ToArray()
                );

            // Unlike the create call above, which gets nulls, the connection and transaction are
            // set here directly from the data store.
            command.Connection = databaseStoreService.GetDbConnection();
            command.Transaction = databaseStoreService.GetDbTransaction();
            return command;
        }

        private void Initialize()
        {
            // The unlocked check skips the lock once initialization has succeeded. The check
            // repeated inside the lock stops two threads that both got past it from loading the
            // schema twice.
            if (_isInitialized) { return; }

            lock (_initializationLocker)
            {
                if (_isInitialized) { return; }

                _facilityTable  = _schemaInformationService[typeof(Facility)];

                // The flag is set only after the table has been assigned. If the schema lookup
                // throws, the instance stays uninitialized and the next call tries again.
                _isInitialized = true;
            }
        }
    }
}
