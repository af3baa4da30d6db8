/*
 * Determines, for a set of patient IDs, whether each patient has at least one free text comment,
 * and returns one state record per patient. Evaluate and EvaluateAsync follow the same sequence:
 * remove duplicate IDs, load the comment table's schema once, create a temporary table, fill it
 * with the IDs in parameterized batches of 50, run one left-join query against the comment table,
 * then drop the temporary table. Every SQL command is bound to the data store's connection and
 * transaction. The temporary table name stays the same for the life of the instance. On any
 * failure the error is logged, a best-effort drop is attempted and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientComment;
using QuareVel.DataStore.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.Dto.PatientManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientComment
{
    internal class OverallPatientFreeTextCommentStateEvaluationDataAccessService
        : IEvaluatePatientFreeTextCommentStateDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideSchemaInformationService _schemaInformationService;
        /// <summary>
        /// Null until Initialize assigns it, and GetOverallFreeTextCommentStateCommand throws while
        /// it is still null, so Initialize must run before the query is built.
        /// </summary>
        private IDatabaseTable _freeTextCommentTable;
        private bool _isInitialized;
        private readonly object _initializationLocker = new();
        /// <summary>
        /// The leading "#" makes this a SQL Server local temporary table, visible only on the
        /// connection that created it. Hyphens in the GUID are replaced with underscores so the
        /// name is a valid unquoted identifier. The name is generated once per instance, so each
        /// call must drop the table before the next call can create it again.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPPATFTCEV_{Guid.NewGuid().ToString().Replace("-", "_")}";

        /// <summary>
        /// Lets initialize this instance.
        /// </summary>
        /// <param name="logFactoryService">An instance implementing <see cref="ILogFactoryService"/>.</param>
        /// <param name="dataStoreFactoryService">An instance implementing <see cref="IProvideDataStoreFactoryService"/>.</param>
        /// <param name="typeResolverService">An instance implementing <see cref="ITypeResolverService"/>.</param>
        public OverallPatientFreeTextCommentStateEvaluationDataAccessService(ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ITypeResolverService typeResolverService)
        {
            if (typeResolverService is null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            // Resolved with the same registration key that the evaluate methods use to obtain
            // their data store, so table and column names come from the schema registered for that
            // store.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Lets evaluate the patient's free text comment state.
        /// </summary>
        /// <param name="patientIds">A <see cref="IEnumerable{Guid}"/> instance containing all relevant patient IDs.</param>
        /// <returns>A <see cref="IEnumerable{DtoOverallPatientCommentState}"/> instance containing all relevant patient's free text comment state.</returns>
        public IEnumerable<DtoOverallPatientCommentState> Evaluate(IEnumerable<Guid> patientIds)
        {
            if (patientIds is null)
            {
                throw new ArgumentNullException(nameof(patientIds));
            }

            // Duplicates are removed first, for example {A, A, B} becomes [A, B], which is
            // inserted as two rows and yields two result records.
            var patientIdList = patientIds.Distinct().ToArray();

            // An empty input is rejected before any database work, so no temporary table is
            // created.
            if (!patientIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIdList));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Runs inside the try block so that a failing schema lookup is logged and goes
                // through the same cleanup path as any other failure.
                Initialize();

                var stopwatch = new Stopwatch();

                stopwatch.Start();

                stopwatch.Start();

                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();
                // The stopwatch is reset here so the next logged duration covers only the batch
                // inserts.
                stopwatch.Start();


                // Batches of 50 keep each insert command to at most 50 parameters. For example,
                // 120 IDs are inserted as 50, 50 and 20, and the fourth Take returns an empty
                // list, which ends the loop.
                const int chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertCommand =
                        GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);

                    // Advancing by the actual chunk count lets the last, shorter batch move the
                    // offset past the end of the array.
                    processedIds += chunkPatientIds.Count;
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();
                stopwatch.Start();

                var command = GetOverallFreeTextCommentStateCommand(databaseStoreService);

                var commentEntityService = databaseStoreService.GetEntitiesProviderService<DtoOverallPatientCommentState>();

                // ToList reads the whole result before the temporary table is dropped further
                // down, since the query reads from that table.
                var dtoOverallPatientFreeTextCommentState = commentEntityService.Get(command).ToList();

                stopwatch.Stop();
                _logger.Debug($"Loading {dtoOverallPatientFreeTextCommentState.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();

                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);

                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);

                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                return dtoOverallPatientFreeTextCommentState;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while evaluating patient screening information.");
                // Also runs when creating the table was what failed; in that case the drop error
                // is only logged by TryDropTemporaryIdTable, and the bare throw rethrows the
                // original exception with its stack trace.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }
        }

        /// <summary>
        /// Lets evaluate the patient's free text comment state.
        /// </summary>
        /// <param name="patientIds">A <see cref="IEnumerable{Guid}"/> instance containing all relevant patient IDs.</param>
        /// <param name="cancellationToken">An instance implementing <see cref="CancellationToken"/>.</param>
        /// <returns>A <see cref="IEnumerable{DtoOverallPatientCommentState}"/> instance containing all relevant patient's free text comment state.</returns>
        public async Task<IEnumerable<DtoOverallPatientCommentState>> EvaluateAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
        {
            if (patientIds is null)
            {
                throw new ArgumentNullException(nameof(patientIds));
            }

            var patientIdList = patientIds.Distinct().ToArray();

            if (!patientIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIdList));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                Initialize();

                var stopwatch = new Stopwatch();

                stopwatch.Start();

                stopwatch.Start();
                

                // The cancellation token is passed to each awaited database call, and a
                // cancellation surfaces as an exception that reaches the catch block below.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
                
                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();
                stopwatch.Start();

                const int chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertCommand =
                        GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);

                    processedIds += chunkPatientIds.Count;
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();
                stopwatch.Start();

                var command = GetOverallFreeTextCommentStateCommand(databaseStoreService);

                var commentEntityService = databaseStoreService.GetEntitiesProviderService<DtoOverallPatientCommentState>();

                // The awaited result is materialized with ToList so that reading completes before
                // the drop further down.
                var dtoOverallPatientFreeTextCommentState = (await commentEntityService.GetAsync(command, cancellationToken)).ToList();

                stopwatch.Stop();
                _logger.Debug($"Loading {dtoOverallPatientFreeTextCommentState.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();

                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);

                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);

                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                return dtoOverallPatientFreeTextCommentState;
            }
            catch (Exception ex)
            {
                _logger.Error(ex,
                              "Failure while evaluating patient screening information (async).");
                // Cleanup uses the synchronous drop without the token, so it still runs after
                // cancellation has been requested.
                TryDropTemporaryIdTable(databaseStoreService);

                throw;
            }
        }

         private IDbCommand GetOverallFreeTextCommentStateCommand(IProvideDatabaseDataStoreService databaseStoreService)
         {
             // Guards the required order: Initialize must have assigned the table before this
             // query can be built.
             if (_freeTextCommentTable is null)
             {
                 throw new InvalidOperationException("_freeTextCommentTable is undefined");
             }

            const string commentAlias = "FTC";
            const string anotherCommentAlias = "FTC2";
            const string temporaryIdAlias = "TMPIDS";

            var queryBuilder = new StringBuilder();

            // DISTINCT is needed because the left join produces one row per matching comment. A
            // patient with three comments yields three identical rows (PatientId, 1), which
            // collapse to one. A patient without comments yields one row whose joined columns are
            // null.
            queryBuilder.Append($"SELECT DISTINCT {temporaryIdAlias}.{nameof(TemporaryIdTable.PatientId)} AS {nameof(TemporaryIdTable.PatientId)}");

            // Rows come from the left join below, so every requested patient is returned. This
            // CASE evaluates to 1 for a patient with at least one matching comment and to 0 for a
            // patient without any comment.
            queryBuilder.Append($", CASE WHEN (select count(*) FROM {_freeTextCommentTable.Name} AS {anotherCommentAlias} WHERE {temporaryIdAlias}.{nameof(TemporaryIdTable.PatientId)} = {anotherCommentAlias}.{_freeTextCommentTable.Columns[nameof(FreeTextComment.ReferenceId)].Name}) > 0  then CONVERT(bit, 1)");
            queryBuilder.Append($"   ELSE CONVERT(bit, 0)");
            // The column aliases come from nameof on the DTO properties, so renaming a property
            // also changes the aliases in the generated SQL.
            queryBuilder.Append($"   END AS {nameof(DtoOverallPatientCommentState.HasComment)}");
            queryBuilder.Append($" FROM {_temporaryTableName} as {temporaryIdAlias}");
            queryBuilder.Append($" LEFT JOIN {_freeTextCommentTable.Name} AS {commentAlias}");
            // The join column is looked up through the schema, so the property name ReferenceId is
            // translated to whatever column name the table uses.
            queryBuilder.Append($" ON {commentAlias}.{_freeTextCommentTable.Columns[nameof(FreeTextComment.ReferenceId)].Name} = {temporaryIdAlias}.{nameof(TemporaryIdTable.PatientId)}");

            var sql = queryBuilder.ToString();

            var command = databaseStoreService.GetDbCommandCreationService().Create(sql,              CommandType.Text, null, null);
            // The temporary table is visible only on the connection that created it, so every
            // command here takes the data store's connection and transaction.
            command.Connection  = databaseStoreService.GetDbConnection();
            command.Transaction = databaseStoreService.GetDbTransaction();

            return command;
        }

        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var queryBuilder = new StringBuilder();

            queryBuilder.Append($"CREATE TABLE {_temporaryTableName} (");

            // The single column is named through nameof and is NOT NULL.
            queryBuilder.Append($" [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL);");

            // The primary key on PatientId rejects duplicate IDs, so the input IDs are made
            // distinct before they are inserted.
            queryBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)} ASC)");

            var sql = queryBuilder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(sql,              CommandType.Text, null, null);
            command.Connection  = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }
        /// <summary>
        /// Best-effort cleanup used only on the error path: any exception from the drop is logged
        /// and swallowed so that it does not replace the exception being rethrown by the caller.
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
            var queryBuilder = new StringBuilder();

            // A plain DROP without an existence check fails if the table was never created, which
            // is why the error path wraps it in TryDropTemporaryIdTable.
            queryBuilder.Append($"DROP TABLE {_temporaryTableName};");

            var sql = queryBuilder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text, null, null);
            command.Connection  = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        private static class TemporaryIdTable
        {
            /// <summary>
            /// Holds the patient id.
            /// </summary>
            public static Guid? PatientId { get; set; }
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> patientIds)
        {
            var queryBuilder = new StringBuilder();

            // For three IDs the result is INSERT INTO the temporary table ([PatientId]) followed
            // by SELECT @PatientId0 UNION ALL SELECT @PatientId1 UNION ALL SELECT @PatientId2.
            queryBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}])");

            var parameters = new List<IDbDataParameter>();

            var index = 0;
            // Starts as a space before the first SELECT and becomes UNION ALL for every following
            // row.
            var seperator = " ";

            foreach (var patientId in patientIds)
            {
                // The index restarts at 0 for each command, so names are unique within a batch.
                // The ID values travel as typed Guid parameters and are never concatenated into
                // the SQL text.
                var parameterName = $"@{nameof(TemporaryIdTable.PatientId)}{index++}";

                var parameter = dataStoreService.GetDbCommandParameterService()
                                                .Create(parameterName, patientId, false, DatabaseColumnType.Guid, null, ParameterDirection.Input);

                parameters.Add(parameter);
                queryBuilder.Append($"{seperator} SELECT {parameterName}");
                seperator = " UNION ALL ";
            }

            var sql = queryBuilder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text, null, null);

            foreach (var parameter in parameters)
            {
                command.Parameters?.Add(parameter);
            }

            command.Connection  = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Double-checked locking: the first check skips the lock once initialized, and the second
        /// check inside the lock stops two threads from both resolving the table. The flag is set
        /// only after the table has been assigned.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                if (_isInitialized)
                {
                    return;
                }

                _freeTextCommentTable = _schemaInformationService[typeof(FreeTextComment)];

                _isInitialized = true;
            }
        }
    }
}
