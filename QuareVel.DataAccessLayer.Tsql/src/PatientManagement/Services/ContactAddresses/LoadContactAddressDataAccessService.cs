/*
 * Loads contact addresses for a set of IDs by staging the IDs in a session-local temporary table
 * and joining it against the ContactAddress table, in blocking and awaitable forms. Each load runs
 * a fixed order of commands: create the table with a primary key, insert the IDs in chunks of
 * fifty as parameterised UNION ALL selects, select the joined rows, then drop the table. Every
 * command is bound to the store's connection and transaction. The table name is set once per
 * instance and shared by every call on it, so each load, whether it succeeds or fails, tries to
 * drop the table at the end. The duration of each step is written to the debug log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.ContactAddresses
{
    /// <summary>
    /// <see cref="ILoadContactAddressDataAccessService"/> implementation that provides functions
    /// to load <see cref="ContactAddress"/> entities from a configured database store.
    /// </summary>
    internal class LoadContactAddressDataAccessService : ILoadContactAddressDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The # prefix makes this a T-SQL local temporary table, visible only to the session that
        /// created it. Hyphens in the Guid become underscores so the name is a valid unquoted
        /// identifier. The name is fixed when the instance is constructed, not per call.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPCALOID_{Guid.NewGuid().ToString().Replace("-", "_")}";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public LoadContactAddressDataAccessService(ILogFactoryService logFactoryService,
                                                   IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public IEnumerable<ContactAddress> LoadByIds(IEnumerable<Guid> contactAddressIds)
        {
            if (contactAddressIds == null) throw new ArgumentNullException(nameof(contactAddressIds));
            // Duplicates are removed because the temporary table's primary key rejects a repeated
            // ID; for example, input {a, a, b} stages two IDs. Only an input that is empty after
            // this step throws ArgumentOutOfRangeException.
            var ids = contactAddressIds.Distinct().ToArray();
            if (!ids.Any()) throw new ArgumentOutOfRangeException(nameof(contactAddressIds));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            IEnumerable<ContactAddress> addresses;

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                stopwatch.Start();
                // Create temporary id table if possible
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();
                stopwatch.Start();

                // Insert IDs into the temporary table in chunks of fifty.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                // Example with 120 IDs: chunks of 50, 50 and 20 are inserted while processedIds
                // reaches 50, 100 and 120. The next Skip(120) yields an empty chunk and ends the
                // loop, so three insert commands run. No command carries more than fifty
                // parameters.
                while (isDataAvailable)
                {
                    var chunkIds = ids.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                        // The scalar result is discarded; the insert is run only for its effect on
                        // the table.
                        databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);
                        processedIds += chunkIds.Count;
                    }
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {ids.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();
                stopwatch.Start();

                // Load addresses via temporary id table
                var getCommand = GetContactAddressLoadCommand(databaseStoreService);
                var entitiesService = databaseStoreService.GetEntitiesProviderService<ContactAddress>();
                // ToList reads all rows before the drop below runs. The inner join returns rows
                // only for IDs that match a ContactAddress row, so the result can be shorter than
                // the input. No ORDER BY is given, so its order is not tied to the input order.
                addresses = entitiesService.Get(getCommand).ToList();

                stopwatch.Stop();
                _logger.Debug($"Loading {addresses.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Restart();

                // Drop temporary id table if possible
                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                // If an earlier step throws, the catch below drops the table, so a second call on
                // the same instance can create it again.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);

                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading contact addresses.");
                // Cleanup runs before the rethrow. Its own failure is only logged, so the caller
                // still receives the original exception.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return addresses;
        }

        /// <inheritdoc />
        public async Task<IEnumerable<ContactAddress>> LoadByIdAsync(IEnumerable<Guid> contactAddressIds, CancellationToken cancellationToken)
        {
            if (contactAddressIds == null) throw new ArgumentNullException(nameof(contactAddressIds));
            var idList = contactAddressIds.Distinct().ToArray();
            // Same rules as in LoadByIds: null throws ArgumentNullException, and an empty input
            // throws ArgumentOutOfRangeException after duplicates are removed.
            if (!idList.Any()) throw new ArgumentOutOfRangeException(nameof(contactAddressIds));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            IEnumerable<ContactAddress> contacts;

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                stopwatch.Start();
                // Create temporary id table if possible
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();
                stopwatch.Start();

                // Insert ids into the temporary table in chunks of fifty.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                        // Each chunk is awaited before the next one is built, so the inserts run
                        // one after another on the same connection.
                        await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);
                        processedIds += chunkIds.Count;
                    }
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();
                stopwatch.Start();

                // Load contact addresses via temporary id table
                var getCommand = GetContactAddressLoadCommand(databaseStoreService);
                var entitiesService = databaseStoreService.GetEntitiesProviderService<ContactAddress>();
                var entities = await entitiesService.GetAsync(getCommand, cancellationToken);
                // The entities are copied into a list before the drop below, just as in LoadByIds.
                contacts = entities.ToList();

                stopwatch.Stop();
                _logger.Debug($"Loading {contacts.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Restart();

                // Drop temporary id table if possible
                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);

                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading contact addresses (async).");
                // Cleanup uses the blocking TryDropTemporaryIdTable and gets no token, so it still
                // runs when the failure was a cancellation.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return contacts;
        }

        /// <summary>
        /// Provides database load command for contact addresses joined with the temporary ID table.
        /// </summary>
        private IDbCommand GetContactAddressLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            var aliasNameContactAddress = "CA";
            // The column list covers every mapped ContactAddress column, built for the alias CA,
            // so the select returns address columns and none from the temporary table.
            var sqlFieldsContactAddress = databaseStoreService.GetDataManipulationService<ContactAddress>().UseAllColumns().GetColumnNames(aliasNameContactAddress);
            var commandTextStringBuilder = new StringBuilder();
            commandTextStringBuilder.Append($"SELECT ");
            commandTextStringBuilder.Append($" {sqlFieldsContactAddress}");
            commandTextStringBuilder.Append($" FROM {_temporaryTableName} as TMPIDS");
            commandTextStringBuilder.Append($" INNER JOIN [{nameof(ContactAddress)}] as {aliasNameContactAddress}");
            // The finished text has the form SELECT <CA columns> FROM #TMPCALOID_... as TMPIDS
            // INNER JOIN [ContactAddress] as CA ON CA.Id = TMPIDS.Id.
            commandTextStringBuilder.Append($" ON {aliasNameContactAddress}.{nameof(TemporaryIdTable.Id)} = TMPIDS.{nameof(TemporaryIdTable.Id)}");
            var commandText = commandTextStringBuilder.ToString();

            var command = databaseStoreService.GetDbCommandCreationService().Create(commandText);
            // The command must use the store's connection and transaction so that it runs in the
            // session that owns the local temporary table; the other command builders bind the
            // same way.
            command.Connection = databaseStoreService.GetDbConnection();
            command.Transaction = databaseStoreService.GetDbTransaction();
            return command;
        }

        /// <summary>
        /// Create temporary ID table with column "Id".
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandStringBuilder = new StringBuilder();
            commandStringBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
            // The only column is a non-null uniqueidentifier that holds the Guid IDs. The primary
            // key is added by a second statement in the same batch.
            commandStringBuilder.Append($" [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL);");
            // The constraint name is built from the table name and a new Guid, so it is unique per
            // call; the primary key also rejects duplicate IDs, so the input IDs are made
            // distinct before they are inserted.
            commandStringBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");

            var commandText = commandStringBuilder.ToString();
            var command = dataStoreService.GetDbCommandCreationService().Create(commandText);
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Best-effort drop, called only from the two catch blocks. It catches and logs its own
        /// exception, so a failed drop does not replace the exception being rethrown.
        /// </summary>
        private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService dataStoreService)
        {
            try
            {
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryIdTableCommand(dataStoreService));
            }
            catch (Exception dropException)
            {
                _logger.Error(dropException, $"Dropping temporary table \"{_temporaryTableName}\" failed.");
            }
        }

        /// <summary>
        /// Drop temporary ID table.
        /// </summary>
        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandStringBuilder = new StringBuilder();
            // There is no existence check, so this statement fails if the table was never created.
            // On the catch path, TryDropTemporaryIdTable absorbs that failure.
            commandStringBuilder.Append($"DROP TABLE {_temporaryTableName};");

            var commandText = commandStringBuilder.ToString();
            var command = dataStoreService.GetDbCommandCreationService().Create(commandText);
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Provides insert command for inserting IDs into a temporary database table.
        /// </summary>
        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
        {
            // For two IDs the text becomes INSERT INTO #TMPCALOID_... ([Id])  SELECT @Id0 UNION
            // ALL  SELECT @Id1. The first separator is a single space, and each later row is
            // joined with UNION ALL.
            var sql = new StringBuilder();
            sql.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");
            var parameterList = new List<IDbDataParameter>();
            var index = 0;
            var separator = " ";
            foreach (var id in ids)
            {
                // Numbering starts at 0 within each command, so every chunk reuses the names @Id0
                // to @Id49. Each parameter carries its Guid as a uniqueidentifier input.
                var parameterName = $"@{nameof(TemporaryIdTable.Id)}{index++}";
                var parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
                parameterList.Add(parameter);
                sql.Append($"{separator} SELECT {parameterName}");
                separator = " UNION ALL ";
            }
            var commandText = sql.ToString();
            var command = dataStoreService.GetDbCommandCreationService().Create(commandText);
            foreach (var parameter in parameterList)
            {
                // The null-conditional skips adding parameters if the created command has no
                // parameter collection.
                command.Parameters?.Add(parameter);
            }

            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Used only through nameof, to supply the column name Id for the create, insert, join and
        /// key statements. Its property is never read or written in this class.
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid? Id { get; set; }
        }
    }
}
