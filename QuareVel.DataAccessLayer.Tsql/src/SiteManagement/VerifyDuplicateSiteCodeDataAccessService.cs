/*
 * Reports whether a site code is already in use by counting Site rows with that code. When ownerId
 * is given, it leaves out the row whose Id equals ownerId. Table and column names come from schema
 * information, loaded lazily and once per instance by Initialize. Initialize must run before
 * GetQueryCommand, which dereferences _siteTable. The sync and async paths share the same command
 * building and treat a null scalar as a count of zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SiteManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.SiteManagement
{
    internal class VerifyDuplicateSiteCodeDataAccessService : IVerifyDuplicateSiteCodeDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideSchemaInformationService _schemaInformationService;
        private readonly IProvideStringExtensionsService _stringService;
        /// <summary>
        /// Null until Initialize runs; GetQueryCommand relies on it being set.
        /// </summary>
        private IDatabaseTable? _siteTable;
        /// <summary>
        /// Set only after _siteTable is assigned, inside the lock, so a true value means the table
        /// is available.
        /// </summary>
        private bool _isInitialized;
        private readonly object _initializationLocker = new object();


        /// <summary>
        /// Throws ArgumentNullException for a null log factory, type resolver, data store factory
        /// or string service. The schema information service is resolved once here with the same
        /// data store configurations used for the store.
        /// </summary>
        public VerifyDuplicateSiteCodeDataAccessService(QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
                                                        IProvideDataStoreFactoryService dataStoreFactoryService,
                                                        ITypeResolverService typeResolverService,
                                                        IProvideStringExtensionsService stringService)
        {
            if (typeResolverService is null) { throw new ArgumentNullException(nameof(typeResolverService)); }
            if (logFactoryService is null) { throw new ArgumentNullException(nameof(logFactoryService)); }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Returns true when the count is non-zero, for example 1 matching row gives true. A null
        /// scalar becomes 0 and gives false.
        /// </summary>
        public bool IsSiteCodeDuplicate(string siteCode, Guid? ownerId)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Runs inside the try, so a failure while loading schema information is logged
                // before it is rethrown.
                this.Initialize();

                var command = this.GetQueryCommand(databaseStoreService, siteCode, ownerId);

                var dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();

                // T-SQL COUNT(*) returns an int, so the boxed scalar unboxes directly to int.
                var numberOfSites = (int)(dbCommandExecutionService.ExecuteScalar(command) ?? 0);
                var isSiteCodeDuplicate = numberOfSites != 0;
                return isSiteCodeDuplicate;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while querying number of site by site code.");
                throw;
            }
        }
        /// <summary>
        /// Async counterpart of IsSiteCodeDuplicate; the token reaches only ExecuteScalarAsync,
        /// while Initialize stays synchronous.
        /// </summary>
        public async Task<bool> IsSiteCodeDuplicateAsync(string siteCode, Guid? ownerId, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                this.Initialize();

                var command = this.GetQueryCommand(databaseStoreService, siteCode, ownerId);

                var dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();

                var result = await dbCommandExecutionService.ExecuteScalarAsync(command, cancellationToken);
                var numberOfSites = (int)(result ?? 0);
                var isSiteCodeDuplicate = numberOfSites != 0;
                return isSiteCodeDuplicate;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while querying number of site by site code async.");
                throw;
            }
        }

        /// <summary>
        /// Each parameter name is the text "WHERE" joined to the column name from the schema. The
        /// SQL then refers to it through ParameterName, so whatever name the parameter service
        /// produces is the one used in the text.
        /// </summary>
        private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, string siteCode, Guid? ownerId)
        {
            if (databaseStoreService is null) { throw new ArgumentNullException(nameof(databaseStoreService)); }
            if (siteCode is null) { throw new ArgumentNullException(nameof(siteCode)); }

            // Stays null when ownerId has no value. The null-forgiving use below holds because
            // both the creation and the AND clause test ownerId.HasValue.
            IDbDataParameter? siteOwnerIdParameter = null;

            var parameters = new List<IDbDataParameter>();
            var clause = "WHERE";

            var siteCodeParameter = databaseStoreService.GetDbCommandParameterService()
                                                .Create(clause + _siteTable!.Columns[nameof(Site.Code)].Name,
                                                        siteCode,
                                                        false,
                                                        DatabaseColumnType.NVarChar,
                                                        size: null);
            parameters.Add(siteCodeParameter);

            if (ownerId.HasValue)
            {
                siteOwnerIdParameter = databaseStoreService.GetDbCommandParameterService()
                                                    .Create(clause + _siteTable.Columns[nameof(Site.Id)].Name,
                                                            ownerId,
                                                            false,
                                                            DatabaseColumnType.UniqueIdentifier,
                                                            size: null);
                parameters.Add(siteOwnerIdParameter);
            }

            var selectAlias = "S";

            var commandBuilder = new StringBuilder();

            commandBuilder.Append("SELECT COUNT(*)");
            commandBuilder.Append($" FROM [{_siteTable.Name}] as {selectAlias}");
            commandBuilder.Append($" WHERE {selectAlias}.{_siteTable.Columns[nameof(Site.Code)].Name} = {siteCodeParameter.ParameterName}");

            if (ownerId.HasValue)
            {
                // Excludes the row whose Id equals ownerId, so that row is never counted as a
                // duplicate of its own code.
                commandBuilder.Append($" AND {selectAlias}.{_siteTable.Columns[nameof(Site.Id)].Name} <> {siteOwnerIdParameter!.ParameterName}");
            }

            var command = _stringService.TrimWhiteSpaces(commandBuilder.ToString());

            var dbCommand = databaseStoreService.GetDbCommandCreationService()
                                                .Create(command,
                                                        CommandType.Text,
                                                        parameters: parameters.ToArray());

            // The connection and transaction come straight from the store, so the count runs
            // inside the store's current transaction, if it has one.
            dbCommand.Connection = databaseStoreService.GetDbConnection();
            dbCommand.Transaction = databaseStoreService.GetDbTransaction();
            return dbCommand;
        }
        /// <summary>
        /// Double-checked locking: the outer check skips the lock once loaded, and the inner check
        /// stops a second waiting thread from loading again.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized) { return; }

            lock (_initializationLocker)
            {
                if (_isInitialized) { return; }

                _siteTable = _schemaInformationService[typeof(QuareVel.SiteManagement.Model.Site)];

                _isInitialized = true;
            }
        }

    }
}
