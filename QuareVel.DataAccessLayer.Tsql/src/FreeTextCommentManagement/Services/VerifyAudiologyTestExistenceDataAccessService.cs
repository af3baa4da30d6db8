/*
 * Returns which of a given set of free-text comment IDs exist as rows in the FreeTextComment
 * table. Instead of sending the IDs in one statement, each call creates a session-local temporary
 * table with a primary key, fills it in parameterised chunks of 50, inner-joins it with the
 * comment table, and drops it. On any failure it logs the error, makes a best-effort drop and
 * rethrows. The blocking and asynchronous methods follow identical steps and log how long each
 * step takes at debug level. All commands are bound to the data store's connection and
 * transaction, which the temporary table relies on to stay visible between steps.
 */
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.FreeTextCommentManagement.Services
{
    internal class VerifyAudiologyTestExistenceDataAccessService : IVerifyFreeTextCommentExistenceDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The leading # makes this a SQL Server local temporary table, visible only to the session
        /// that created it. Dashes in the GUID are replaced by underscores so the name works
        /// unquoted in the generated SQL. The name is fixed when the instance is created and reused
        /// by every call on that instance.
        /// </summary>
        private readonly string _temporaryTableName = "#TMPFTCMISIDS_" + Guid.NewGuid().ToString().Replace("-", "_");

        public VerifyAudiologyTestExistenceDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public IEnumerable<Guid> VerifyExistenceByFreeTextCommentId(IEnumerable<Guid> freeTextCommentIds)
        {
            // The input is enumerated once into an array. An empty set throws before any database
            // work. Duplicate IDs break the temporary table's primary key, so the insert fails and
            // the call throws after the cleanup in the catch block.
            Guid[] idList = freeTextCommentIds.ToArray();

            if (!idList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(freeTextCommentIds));
            }

            // The data store comes from the patient-and-tests configuration, not the
            // configurations used by the facility services.
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            IEnumerable<Guid> existingFreeTextCommentIds;

            try
            {
                var stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();

                stopwatch.Start();

                IDbCommand createTableCommand = GetCreateTemporaryIdTableCommand(databaseStoreService);

                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(createTableCommand);

                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                // INSERT using UNION has an upper limit of 1000 which is the maximum value for a table 
                // constructor according to https://learn.microsoft.com/en-us/sql/t-sql/queries/values-transact-sql, 
                // therefore it was tried to iterate through through all identifiers using a chunk size
                // rather than building one large command text.

                int chunkSize = 50;
                // The loop ends on the first empty chunk. For example, with 120 IDs it inserts 50,
                // 50 and 20, then Skip(120) yields nothing and the loop stops, so every ID is
                // inserted exactly once.
                bool isDataAvailable = true;
                int processedIds = 0;

                while (isDataAvailable)
                {
                    List<Guid> chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        IDbCommand insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                        // The insert is run through ExecuteScalar and its result is ignored; only
                        // the side effect of filling the table matters.
                        databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);

                        processedIds += chunkIds.Count;
                    }
                }

                stopwatch.Stop();

                _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                IDbCommand loadCommand = GetFreeTextCommentLoadCommand(databaseStoreService);

                IProvideSimpleEntitiesService<Guid> simpleEntityService = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();

                // ToList materialises the IDs now, before the temporary table they were read
                // through is dropped.
                existingFreeTextCommentIds = simpleEntityService.Get(loadCommand).ToList();

                stopwatch.Stop();

                _logger.Debug($"Loading {existingFreeTextCommentIds.Count()} free text comment IDs took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Restart resets and starts the stopwatch in one call, timing only the drop.
                stopwatch.Restart();

                // The drop runs here on success. If an earlier step throws, the catch block drops
                // the table.
                IDbCommand dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);

                stopwatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while loading existing free text comment IDs.");

                // Cleanup runs before the rethrow. TryDropTemporaryIdTable swallows its own
                // errors, so the caller always sees the original exception.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            // Only IDs that have a matching comment row come back; missing ones are simply absent.
            // The query has no ORDER BY, so the order is not tied to the input order.
            return existingFreeTextCommentIds;
        }

        public async Task<IEnumerable<Guid>> VerifyExistenceByFreeTextCommentIdAsync(IEnumerable<Guid> freeTextCommentIds, CancellationToken cancellationToken)
        {
            // Same input rules as the blocking method: the input is enumerated once, and an empty
            // set throws ArgumentOutOfRangeException.
            Guid[] idList = freeTextCommentIds.ToArray();

            if (!idList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(freeTextCommentIds));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            IEnumerable<Guid> existingFreeTextCommentIds;

            try
            {
                var stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();

                stopwatch.Start();

                IDbCommand createTableCommand = GetCreateTemporaryIdTableCommand(databaseStoreService);

                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(createTableCommand, cancellationToken);

                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                // INSERT using UNION has an upper limit of 1000 which is the maximum value for a table 
                // constructor according to https://learn.microsoft.com/en-us/sql/t-sql/queries/values-transact-sql, 
                // therefore it was tried to iterate through through all identifiers using a chunk size
                // rather than building one large command text.

                int chunkSize = 50;
                bool isDataAvailable = true;
                int processedIds = 0;

                while (isDataAvailable)
                {
                    List<Guid> chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        IDbCommand insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                        await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);

                        processedIds += chunkIds.Count;
                    }
                }

                stopwatch.Stop();

                _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                IDbCommand loadCommand = GetFreeTextCommentLoadCommand(databaseStoreService);

                IProvideSimpleEntitiesService<Guid> simpleEntityService = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();

                // The awaited result is materialised before the drop, for the same reason as in
                // the blocking method.
                existingFreeTextCommentIds = (await simpleEntityService.GetAsync(loadCommand, cancellationToken)).ToList();

                stopwatch.Stop();

                _logger.Debug($"Loading {existingFreeTextCommentIds.Count()} free text comment IDs took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();

                IDbCommand dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);

                stopwatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while loading existing free text comment IDs.");

                // The cleanup in the asynchronous path is a blocking call and takes no
                // cancellation token, so it is still attempted after a cancelled call.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return existingFreeTextCommentIds;
        }

        /// <summary>
        /// Produces SELECT FTC.&lt;id column&gt; FROM &lt;temp table&gt; as TMPIDS INNER JOIN
        /// [&lt;comment table&gt;] as FTC ON FTC.&lt;mapped Id column&gt; = TMPIDS.Id. The comment
        /// table's Id column name comes from the schema mapping, while the temporary column is
        /// always literally Id. The inner join is what drops IDs that have no row.
        /// </summary>
        private IDbCommand GetFreeTextCommentLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            string freeTextCommentAlias = $"FTC";

            var dataManipulationService = databaseStoreService
                .GetDataManipulationService<FreeTextComment>()
                .UseColumn(p => p.Id);

            // The table name and the column mapping both come from the DML service's schema, which
            // is restricted to the Id column.
            IDatabaseTable freeTextCommentTableInfo = dataManipulationService.GetSchema();
            string freeTextCommentColumns = dataManipulationService.GetColumnNames(freeTextCommentAlias);

            var commandBuilder = new StringBuilder();
            commandBuilder.Append($"SELECT ");
            commandBuilder.Append($" {freeTextCommentColumns}");
            commandBuilder.Append($" FROM {_temporaryTableName} as TMPIDS");
            commandBuilder.Append($" INNER JOIN [{freeTextCommentTableInfo.Name}] as {freeTextCommentAlias}");
            commandBuilder.Append($" ON {freeTextCommentAlias}.{freeTextCommentTableInfo.GetColumnName(nameof(FreeTextComment.Id))} = TMPIDS.{nameof(FreeTextComment.Id)}");

            string commandText = commandBuilder.ToString();

            IDbCommand cmd = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
            // The command must run on the same connection and transaction that created the
            // temporary table, because a local temporary table is not visible from another
            // session.
            cmd.Connection = databaseStoreService.GetDbConnection();
            cmd.Transaction = databaseStoreService.GetDbTransaction();

            return cmd;
        }

        /// <summary>
        /// Creates the table with one non-null uniqueidentifier column named Id, then adds a
        /// primary key on it in the same batch. The constraint name gets a fresh 32-hex-digit GUID,
        /// so no two created constraints share a name.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sb = new StringBuilder();
            sb.Append($"CREATE TABLE {_temporaryTableName} (");
            sb.Append($" [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL);");
            sb.Append($" ALTER TABLE {_temporaryTableName}");
            sb.Append($" ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");

            string query = sb.ToString();

            IDbCommand cmd = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text);
            cmd.Connection = dataStoreService.GetDbConnection();
            cmd.Transaction = dataStoreService.GetDbTransaction();

            return cmd;
        }

        /// <summary>
        /// Best-effort drop: any error is logged and swallowed, for example when the table was
        /// never created because the create step itself failed.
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

        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sb = new StringBuilder();
            sb.Append($"DROP TABLE {_temporaryTableName};");

            string query = sb.ToString();

            IDbCommand cmd = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text);
            cmd.Connection = dataStoreService.GetDbConnection();
            cmd.Transaction = dataStoreService.GetDbTransaction();

            return cmd;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
        {
            var sb = new StringBuilder();
            sb.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");

            var parameters = new List<IDbDataParameter>();
            int index = 0;
            // The separator starts as a blank, so the first SELECT has no UNION ALL in front of
            // it; every later row gets one.
            string sql = " ";
            foreach (Guid id in ids)
            {
                string parameterName = $"@{nameof(TemporaryIdTable.Id)}{index++}";
                // Each value is passed as a non-null input parameter of type UniqueIdentifier
                // instead of being written into the SQL text.
                IDbDataParameter parameter = dataStoreService.GetDbCommandParameterService().Create(
                    parameterName,
                    value: id,
                    nullable: false,
                    parameterType: DatabaseColumnType.UniqueIdentifier,
                    size: null,
                    parameterDirection: ParameterDirection.Input);

                parameters.Add(parameter);

                sb.Append($"{sql} SELECT {parameterName}");

                sql = " UNION ALL ";
            }

            string query = sb.ToString();

            IDbCommand cmd = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text);

            foreach (IDbDataParameter parameter in parameters)
            {
                // The null-conditional operator skips adding parameters if the created command has
                // no parameter collection.
                cmd.Parameters?.Add(parameter);
            }

            cmd.Connection = dataStoreService.GetDbConnection();
            cmd.Transaction = dataStoreService.GetDbTransaction();

            return cmd;
        }

        // I am using a temporary table here because it is 
        // a) more reliable than IN or UNION between large number of selection criterion,
        // b) faster than one-by-one loading of existing IDs
        private static class TemporaryIdTable
        {
            /// <summary>
            /// Only the property's name is used, through nameof, to spell the temporary column and
            /// the parameter prefix "Id". Its value is never read or set here.
            /// </summary>
            public static Guid? Id { get; set; }
        }
    }
}
