/*
 * Loads facility location-type associations for a set of facility ids by going through a session
 * temporary table. Get and GetAsync follow one fixed order: start the data store, create the #
 * table with a primary key, insert the distinct ids in one parameterised INSERT, join the table to
 * the association table, then drop it. Every command is bound to the store's connection and
 * transaction, because a # table is visible only to the session that created it. The table name is
 * fixed per instance, so each create has to be paired with a drop. On any failure the service
 * logs, attempts the drop, and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services.FacilityLocationTypes;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement.FacilityLocationTypes
{
    /// <summary>
    /// Loads associations for many facilities at once. The ids go into a session temporary table
    /// that is joined against, instead of a long IN list.
    /// </summary>
    internal class LoadFacilityLocationTypesDataAccessService
        : ILoadFacilityLocationTypesDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// The per-instance unique suffix keeps two instances from clashing on the same temp table
        /// name. Calls on the same instance that share one connection would still collide.
        /// </summary>
        private readonly string _tempIdTableName = $"#TemporaryIdTable_FLTA_{Guid.NewGuid().ToString().Replace("-","_")}";

        /// <summary>
        /// Column name of the temp table, taken from the nested TemporaryIdTable type so that the
        /// table definition, the insert and the join all use the same name.
        /// </summary>
        private static readonly string TempIdTableIdColumnName = nameof(TemporaryIdTable.Id);
        private static readonly string TempIdTableIdParameterName = $"@{nameof(TemporaryIdTable.Id)}";


        public LoadFacilityLocationTypesDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The log factory is only used here to create the logger, so it is checked rather than
            // stored.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        /// <summary>
        /// The steps run on one connection in the order create, insert, load, drop; each step needs
        /// the table left by the step before it.
        /// </summary>
        public IEnumerable<FacilityLocationTypeAssociation> Get(IEnumerable<Guid> facilityIds)
        {
            if (facilityIds == null) throw new ArgumentNullException(nameof(facilityIds));

            // The store is started outside the try, so a startup failure is not logged and no drop
            // is attempted, which is correct because no table exists yet.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var command = GetCreateTemporaryTableCommand(databaseStoreService);
                // If a table with this name still exists in the session, the create fails; the
                // catch then drops that table, so the next call can start cleanly.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);

                // The input is materialised once so that a lazy sequence is not enumerated twice.
                var ids = facilityIds.Distinct().ToArray();
                // The insert is skipped for an empty id list, since an INSERT with no SELECT is
                // invalid SQL.
                if (ids.Length > 0)
                {
                    // Example: the input {a, b, a} becomes [a, b] above, and this call inserts two
                    // rows with the parameters @Id0 and @Id1.
                    var commandInsert = GetInsertIdsIntoTemporaryTableCommand(databaseStoreService, ids.ToArray());
                    // The insert is run through ExecuteScalar and its result is ignored; only its
                    // effect on the temp table matters.
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(commandInsert);
                }

                var commandLoad = GetLoadCommand(databaseStoreService);
                var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<FacilityLocationTypeAssociation>();
                // Because of the inner join, an empty temp table yields no rows, so an empty input
                // returns an empty result and never an error.
                var fltaEntities = entitiesProviderService.Get(commandLoad);

                // After a failure the catch below drops the # table, so the next call on the
                // same connection can create it again.
                var dropCommand = GetDropTemporaryTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);

                return fltaEntities;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while retrieving facility location types.");
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

        }

        /// <summary>
        /// Follows the same steps as Get, awaiting each database call with the token. The cleanup
        /// in the catch is synchronous and takes no token, so the drop is still attempted after a
        /// cancellation.
        /// </summary>
        public async Task<IEnumerable<FacilityLocationTypeAssociation>> GetAsync(IEnumerable<Guid> facilityIds, CancellationToken cancellationToken)
        {
            if (facilityIds == null) throw new ArgumentNullException(nameof(facilityIds));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var command = GetCreateTemporaryTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);

                // Distinct is required, because the primary key on the temp table would reject a
                // repeated id and fail the whole insert.
                var ids = facilityIds.Distinct().ToArray();
                if (ids.Length > 0)
                {
                    var commandInsert = GetInsertIdsIntoTemporaryTableCommand(databaseStoreService, ids.ToArray());
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(commandInsert, cancellationToken);
                }

                var commandLoad = GetLoadCommand(databaseStoreService);
                var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<FacilityLocationTypeAssociation>();
                var fltaEntities = await entitiesProviderService.GetAsync(commandLoad, cancellationToken);

                var dropCommand = GetDropTemporaryTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);

                return fltaEntities;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while retrieving facility location types.");
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }
        }

        /// <summary>
        /// Sends a single batch that creates the table and then adds its primary key. This must run
        /// before the insert and load commands, which refer to the table by the same name.
        /// </summary>
        private IDbCommand GetCreateTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sb = new StringBuilder();
            sb.Append($"CREATE TABLE {_tempIdTableName}");
            // A primary key on Id rejects duplicate facility ids, so the ids are made distinct
            // before they are inserted.
            sb.Append($" ( {TempIdTableIdColumnName} uniqueIdentifier NOT NULL);");
            // The constraint name is the table name with its leading '#' removed, e.g.
            // #TemporaryIdTable_FLTA_x gives PK_TemporaryIdTable_FLTA_x. The dashes in the Guid
            // were replaced by underscores, so the table name needs no brackets.
            sb.Append($" ALTER TABLE {_tempIdTableName} ADD CONSTRAINT [PK_{_tempIdTableName.TrimStart('#')}] PRIMARY KEY ([{TempIdTableIdColumnName}] ASC);");
            var commandString = sb.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(
                commandString,
                CommandType.Text,
                null,
                null
            );
            // The transaction is attached here, as for the drop and load commands.
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Failures here are only logged and never thrown, so the caller rethrows the original
        /// exception instead of the drop error. This includes the case where the table was never
        /// created.
        /// </summary>
        private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService dataStoreService)
        {
            try
            {
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryTableCommand(dataStoreService));
            }
            catch (Exception dropException)
            {
                _logger.Error(dropException, $"Dropping temporary table \"{_tempIdTableName}\" failed.");
            }
        }

        /// <summary>
        /// Drops the per-instance table; once it has run, the same name can be created again on
        /// this connection.
        /// </summary>
        private IDbCommand GetDropTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sb = new StringBuilder();
            sb.Append($"DROP TABLE {_tempIdTableName};");
            var commandString = sb.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(
                commandString,
                CommandType.Text,
                null,
                null
            );
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        private IDbCommand GetInsertIdsIntoTemporaryTableCommand(
            IProvideDatabaseDataStoreService dataStoreService,
            Guid[] ids)
        {
            var sb = new StringBuilder();
            sb.Append($"INSERT INTO {_tempIdTableName} ({TempIdTableIdColumnName})");

            var parameters = new List<IDbDataParameter>();
            var counter = 0;
            // The first separator is a plain space, so the first SELECT follows the column list
            // directly; every later one is joined with UNION ALL.
            var separator = " ";
            foreach (var id in ids)
            {
                // The counter is post-incremented, so numbering starts at 0 and the parameter
                // names stay unique within the command.
                var parameterId = $"{TempIdTableIdParameterName}{counter++}";
                var parameter = dataStoreService.GetDbCommandParameterService().Create(
                    parameterName: parameterId,
                    value: id);
                parameters.Add(parameter);
                sb.Append($"{separator} SELECT {parameterId}");
                separator = " UNION ALL ";
            }

            var commandString = sb.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(
                commandString,
                CommandType.Text,
                null,
                null
            );
            foreach (var parameter in parameters)
            {
                // Parameters are added after creation because the creation service is called here
                // without any.
                command.Parameters?.Add(parameter);
            }

            // Same connection and transaction as the create command, so the insert can see the
            // session's # table.
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Selects only FacilityId and LocationTypeId, so other properties of the returned entities
        /// are not loaded from the database.
        /// </summary>
        private IDbCommand GetLoadCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            const string aliasFlta = "FLTA";

            // UseAllColumns is not called here; the service is used only for the schema, which
            // supplies the table and column names.
            var dataManipulationService = dataStoreService.GetDataManipulationService<FacilityLocationTypeAssociation>();
            var tableFlta = dataManipulationService.GetSchema();

            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append($" {aliasFlta}.{tableFlta.GetColumnName(nameof(FacilityLocationTypeAssociation.FacilityId))}");
            sb.Append($",{aliasFlta}.{tableFlta.GetColumnName(nameof(FacilityLocationTypeAssociation.LocationTypeId))}");
            // The temp table drives the join, so rows come back only for facilities whose ids were
            // inserted and that have at least one association.
            sb.Append($" FROM {_tempIdTableName}");
            sb.Append($" INNER JOIN [{tableFlta.Name}] as {aliasFlta}");
            sb.Append($" ON {aliasFlta}.{tableFlta.GetColumnName(nameof(FacilityLocationTypeAssociation.FacilityId))} = {_tempIdTableName}.{TempIdTableIdColumnName}");

            var commandString = sb.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(
                commandString,
                CommandType.Text,
                null,
                null
            );
            // Must be the connection that created the # table, otherwise the table would not be
            // visible to this query.
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Exists only as a source of names through nameof; no instances are created in this file.
        /// </summary>
        internal class TemporaryIdTable
        {
            public Guid Id { get; set; }
        }
    }

}
