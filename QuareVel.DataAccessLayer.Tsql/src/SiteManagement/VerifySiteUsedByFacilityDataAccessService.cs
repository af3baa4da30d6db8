/*
 * Answers whether any facility references a site by counting Facility rows whose SiteId column
 * matches it. Each public method gets a started database data store, calls Initialize to load the
 * Facility table schema, builds a parameterised SELECT COUNT(*) with GetQueryCommand, runs it as a
 * scalar and reports a non-zero count as true. The cached schema is state shared by every call on
 * the instance, so Initialize must run before GetQueryCommand on each path. Failures are logged
 * and rethrown unchanged.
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
using QuareVel.FacilityManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.SiteManagement
{
    /// <summary>
    /// Checks whether any facility references a site through its SiteId column. The Facility table
    /// schema is cached on first use.
    /// </summary>
    internal class VerifySiteUsedByFacilityDataAccessService : IVerifySiteUsedByFacilityDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideSchemaInformationService _schemaInformationService;
        private readonly IProvideStringExtensionsService _stringService;
        /// <summary>
        /// Stays null until Initialize assigns it; GetQueryCommand dereferences it with the
        /// null-forgiving operator and depends on that order.
        /// </summary>
        private IDatabaseTable? _facilityTable;
        /// <summary>
        /// Read without the lock on the fast path of Initialize and written only inside the lock.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// A private lock object, so only this instance's initialisation waits on it.
        /// </summary>
        private readonly object _initializationLocker = new object();


        public VerifySiteUsedByFacilityDataAccessService(QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
                                                         IProvideDataStoreFactoryService dataStoreFactoryService,
                                                         ITypeResolverService typeResolverService,
                                                         IProvideStringExtensionsService stringService)
        {
            // typeResolverService is used only here in the constructor, so it is checked but not
            // stored.
            if (typeResolverService is null) { throw new ArgumentNullException(nameof(typeResolverService)); }
            if (logFactoryService is null) { throw new ArgumentNullException(nameof(logFactoryService)); }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));
            // Resolved with the same configuration argument that every GetStarted call in this
            // class uses.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Returns true when at least one facility row has SiteId equal to siteId; an unknown
        /// siteId simply yields false.
        /// </summary>
        public bool IsSiteUsedByAnyFacility(Guid siteId)
        {
            // Fetched outside the try block, so a failure to start the data store is not logged by
            // this method's catch.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Called inside the try block, so a failing schema lookup is logged before it is
                // rethrown.
                this.Initialize();

                var command = this.GetQueryCommand(databaseStoreService, siteId);

                var dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();

                // A null scalar is treated as a count of zero.
                var numberOfFacilities = (int)(dbCommandExecutionService.ExecuteScalar(command) ?? 0);
                // Only existence is reported: a count of 1 and a count of 40 both give true.
                var isSiteLinkedToAnyFacility = numberOfFacilities != 0;
                return isSiteLinkedToAnyFacility;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while querying number of site by facility.");
                throw;
            }
        }
        /// <summary>
        /// Asynchronous twin of IsSiteUsedByAnyFacility; cancellation surfaces as an exception,
        /// which is logged and rethrown like any other failure.
        /// </summary>
        public async Task<bool> IsSiteUsedByAnyFacilityAsync(Guid siteId, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Must run before GetQueryCommand, which dereferences _facilityTable.
                this.Initialize();

                var command = this.GetQueryCommand(databaseStoreService, siteId);

                var dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();

                var result = await dbCommandExecutionService.ExecuteScalarAsync(command, cancellationToken);
                // COUNT(*) returns an int in SQL Server, so the unboxing cast matches the scalar's
                // type.
                var numberOfFacilities = (int)(result ?? 0);
                var isSiteLinkedToAnyFacility = numberOfFacilities != 0;
                return isSiteLinkedToAnyFacility;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while querying number of site by facility async.");
                throw;
            }
        }

        private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid siteId)
        {
            if (databaseStoreService is null) { throw new ArgumentNullException(nameof(databaseStoreService)); }

            // The parameter name is this text followed by the column name, so a column named
            // SiteId gives WHERESiteId.
            var clause = "WHERE";

            var facilitySiteIdParameter = databaseStoreService.GetDbCommandParameterService()
                                                .Create(clause + _facilityTable!.Columns[nameof(Facility.SiteId)].Name,
                                                        siteId,
                                                        false,
                                                        DatabaseColumnType.UniqueIdentifier,
                                                        size: null);
            var selectAlias = "S";

            var commandBuilder = new StringBuilder();

            commandBuilder.Append("SELECT COUNT(*)");
            // Only the table name is wrapped in brackets; the column name in the WHERE clause is
            // used as the schema reports it.
            commandBuilder.Append($" FROM [{_facilityTable.Name}] as {selectAlias}");
            // The SQL refers to the parameter through ParameterName rather than the string built
            // above, so the text and the parameter agree on the name.
            commandBuilder.Append($" WHERE {selectAlias}.{_facilityTable.Columns[nameof(Facility.SiteId)].Name} = {facilitySiteIdParameter.ParameterName}");

            // TrimWhiteSpaces is applied to the SQL text before the command object is created.
            var command = _stringService.TrimWhiteSpaces(commandBuilder.ToString());

            var parameters = new List<IDbDataParameter>
            {
                facilitySiteIdParameter
            };

            var dbCommand = databaseStoreService.GetDbCommandCreationService()
                                                .Create(command,
                                                        CommandType.Text,
                                                        parameters: parameters.ToArray());

            // Runs on the data store's current connection and transaction, so the check sees
            // facilities that transaction has added or removed.
            dbCommand.Connection = databaseStoreService.GetDbConnection();
            dbCommand.Transaction = databaseStoreService.GetDbTransaction();
            return dbCommand;
        }
        /// <summary>
        /// Same double-checked initialization as in the site code check, here loading the Facility
        /// table schema once.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized) { return; }

            lock (_initializationLocker)
            {
                // The second check inside the lock stops a thread that waited on the lock from
                // loading the schema again.
                if (_isInitialized) { return; }

                // The schema is looked up by the Facility model type, and its Name and Columns
                // supply the table and column names for the query.
                _facilityTable = _schemaInformationService[typeof(QuareVel.FacilityManagement.Model.Facility)];

                // If the lookup above throws, the flag stays false, so the next call retries the
                // lookup.
                _isInitialized = true;
            }
        }
    }
}
