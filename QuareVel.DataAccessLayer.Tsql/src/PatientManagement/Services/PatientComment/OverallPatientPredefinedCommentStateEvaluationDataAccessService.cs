/*
 * Reports, for a batch of patient IDs, whether predefined comment associations exist for them by
 * joining the IDs against the association table in the database. Each evaluation first resolves
 * the association table's schema description once per instance through Initialize. It then creates
 * a #-prefixed temporary table, fills it with the IDs in parameterized batches of 50, runs one
 * select joining that table to the association table, maps the rows to
 * DtoOverallPatientCommentState and drops the temporary table. The synchronous and asynchronous
 * methods run these steps in the same order and time each one with a debug log entry. A #-prefixed
 * table exists only in the SQL Server session that created it, so these steps depend on sharing
 * one session.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientComment;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Expressions;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientComment
{
    internal class OverallPatientPredefinedCommentStateEvaluationDataAccessService : IEvaluateOverallPatientPredefinedCommentStateDataAccessService
    {
        #region Private nested helper classes

        /// <summary>
        /// This class is never instantiated. Its property name is used through nameof as the
        /// temporary table's only column, in the insert parameter names and as the select's first
        /// alias, so renaming it changes all of that SQL together.
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid? PatientId { get; set; }
        }

        #endregion

        #region Private read-only members

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Resolved by type from the container under the patient-and-tests key. It is indexed by
        /// entity type to obtain a table description.
        /// </summary>
        private readonly PATH.Database.Contracts.Services.Schema.IProvideSchemaInformationService _schemaInformationService;

        #endregion

        #region Private members

        /// <summary>
        /// Assigned once by Initialize. The select builder throws while it is still null.
        /// </summary>
        private PATH.Database.Contracts.Model.Schema.Column.IDatabaseTable _predefinedCommentAssociationTable;
        private bool _isInitialized;
        private readonly object _initializationLocker = new();
        /// <summary>
        /// Built from a new GUID per instance, with its dashes replaced by underscores so the name
        /// is a plain identifier. The leading # makes SQL Server treat it as a local temporary
        /// table.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPPATCMTEV_{Guid.NewGuid().ToString().Replace("-", "_")}";

        #endregion

        /// <summary>
        /// All three dependencies are required. The schema service is resolved here, but the table
        /// lookup itself waits until the first evaluation.
        /// </summary>
        public OverallPatientPredefinedCommentStateEvaluationDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService)
        {
            if (dataStoreFactoryService is null)
                throw new ArgumentNullException(nameof(dataStoreFactoryService));
            if (typeResolverService is null)
                throw new ArgumentNullException(nameof(typeResolverService));
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService;
            _schemaInformationService = typeResolverService.Resolve<PATH.Database.Contracts.Services.Schema.IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public IEnumerable<DtoOverallPatientCommentState> Evaluate(IEnumerable<Guid> patientIds)
        {
            if (patientIds is null)
                throw new ArgumentNullException(nameof(patientIds));

            // The input is copied into an array once. The empty check and the Skip/Take batching
            // below then work on a stable array instead of enumerating the input again.
            var patientIdList = patientIds.ToArray();
            if (!patientIdList.Any())
                throw new ArgumentOutOfRangeException(nameof(patientIdList));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            IEnumerable<DtoOverallPatientCommentState> dtoOverallPatientPredefinedCommentState;

            try
            {
                // Initialize if needed

                Initialize();

                // Open connection or enlist within ambient transaction

                System.Diagnostics.Stopwatch stopWatch = new();

                stopWatch.Start();
                stopWatch.Start();

                // The table must exist before the inserts and the select below run, because both
                // name it directly in their SQL text.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

                stopWatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopWatch.ElapsedMilliseconds:N0} ms");

                stopWatch.Reset();
                stopWatch.Start();

                // Insert all patient Ids into the temporary table....
                const int chunkSize = 50;
                // Example: 120 IDs give chunks of 50, 50 and 20 at offsets 0, 50 and 100. The
                // fourth Take at offset 120 is empty and ends the loop after three inserts. The
                // IDs must be distinct, because PatientId is the primary key and a repeated ID
                // makes an insert fail.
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

                    var command = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);

                    // The insert is executed with ExecuteScalar, and its return value is ignored.
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(command);

                    // Adding the actual chunk count, not chunkSize, keeps the offset correct after
                    // the last, shorter chunk.
                    processedIds += chunkPatientIds.Count;
                }

                stopWatch.Stop();

                _logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopWatch.ElapsedMilliseconds:N0} ms");

                stopWatch.Reset();
                stopWatch.Start();

                // Query the data in the Test...Patient Data store....

                var selectCommand = GetOverallPredefinedCommentStateCommand(databaseStoreService);
                var dtoPatientScreeningInformationService = databaseStoreService.GetEntitiesProviderService<DtoOverallPatientCommentState>();

                // ToList materialises the rows here, before the table is dropped below, so the
                // returned sequence does not read from the temporary table afterwards.
                dtoOverallPatientPredefinedCommentState = dtoPatientScreeningInformationService.Get(selectCommand).ToList();

                stopWatch.Stop();

                _logger.Debug($"Loading {dtoOverallPatientPredefinedCommentState.Count()} records took {stopWatch.ElapsedMilliseconds:N0} ms");

                // Drop the temporary table

                stopWatch.Restart();

                // The table is dropped only on this path, after every earlier step has succeeded.
                var dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);

                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTableCommand);

                stopWatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopWatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                // Every failure is logged and rethrown unchanged, with no exception type excluded.
                // This differs from the filtered catch used by the delete service.
                _logger.Error(exception, "Failure while evaluating patient screening information.");
                throw;
            }

            return dtoOverallPatientPredefinedCommentState;
        }

        /// <summary>
        /// Runs the same steps in the same order as Evaluate, awaiting each database call and
        /// passing the token to each one.
        /// </summary>
        public async Task<IEnumerable<DtoOverallPatientCommentState>> EvaluateAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
        {
            if (patientIds is null)
                throw new ArgumentNullException(nameof(patientIds));

            var patientIdList = patientIds.ToArray();
            if (!patientIdList.Any())
                throw new ArgumentOutOfRangeException(nameof(patientIdList));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            IEnumerable<DtoOverallPatientCommentState> dtoOverallPatientPredefinedCommentState;

            try
            {
                // Initialize if needed

                Initialize();

                // Open connection or enlist within ambient transaction

                System.Diagnostics.Stopwatch stopWatch = new();

                stopWatch.Start();
                stopWatch.Start();

                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

                stopWatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopWatch.ElapsedMilliseconds:N0} ms");

                stopWatch.Reset();
                stopWatch.Start();

                // Insert all patient Ids into the temporary table....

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

                    var command = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);

                    // Each chunk is awaited before the next is built, so the inserts run one after
                    // another on the same store service.
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(command, cancellationToken);

                    processedIds += chunkPatientIds.Count;
                }

                stopWatch.Stop();

                _logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopWatch.ElapsedMilliseconds:N0} ms");

                stopWatch.Reset();
                stopWatch.Start();

                // Query the data in the Test...Patient Data store....

                var selectCommand = GetOverallPredefinedCommentStateCommand(databaseStoreService);
                var dtoPatientScreeningInformationService = databaseStoreService.GetEntitiesProviderService<DtoOverallPatientCommentState>();

                // The awaited result is copied into a list so the rows are in memory before the
                // drop that follows.
                dtoOverallPatientPredefinedCommentState = (await dtoPatientScreeningInformationService.GetAsync(selectCommand, cancellationToken)).ToList();

                stopWatch.Stop();

                _logger.Debug($"Loading {dtoOverallPatientPredefinedCommentState.Count()} records took {stopWatch.ElapsedMilliseconds:N0} ms");

                // Drop the temporary table

                stopWatch.Restart();

                var dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);

                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTableCommand, cancellationToken);

                stopWatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopWatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while evaluating patient screening information (async).");
                throw;
            }

            return dtoOverallPatientPredefinedCommentState;
        }

        /// <summary>
        /// Builds a SELECT DISTINCT of each association ReferenceId aliased as PatientId, plus a
        /// HasComment bit. The bit is 1 when a correlated count of association rows with that
        /// ReferenceId is above zero, and 0 otherwise. Rows come from the temporary table
        /// inner-joined to the association table on ReferenceId = PatientId, so an ID with no
        /// association row yields no result row and the result can be shorter than the ID list.
        /// DISTINCT folds several associations for one patient into a single row.
        /// </summary>
        private System.Data.IDbCommand GetOverallPredefinedCommentStateCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            if (databaseStoreService is null)
                throw new ArgumentNullException(nameof(databaseStoreService));

            // Guards against use before Initialize has loaded the table description.
            if (_predefinedCommentAssociationTable is null)
                throw new InvalidOperationException($"{nameof(_predefinedCommentAssociationTable)} is undefined");

            const string distinctPredefinedCommentAssociationAlias = "PCA";
            const string predefinedCommentAssociationCheckAlias = "PCA2";
            const string temporaryIdsTableAlias = "TMPIDS";
            const string patientIdColumnName = nameof(TemporaryIdTable.PatientId);
            var sqlCommandTextBuilder = new StringBuilder();

            // The physical column and table names come from the schema description, not from the
            // entity's property names. The aliases are fixed strings local to this query.
            sqlCommandTextBuilder.Append($"SELECT DISTINCT {distinctPredefinedCommentAssociationAlias}.{_predefinedCommentAssociationTable.Columns[nameof(PredefinedCommentAssociation.ReferenceId)].Name} AS {patientIdColumnName}");
            sqlCommandTextBuilder.Append($", CASE WHEN (select count(*) FROM {_predefinedCommentAssociationTable.Name} AS {predefinedCommentAssociationCheckAlias} WHERE {distinctPredefinedCommentAssociationAlias}.{_predefinedCommentAssociationTable.Columns[nameof(PredefinedCommentAssociation.ReferenceId)].Name} = {predefinedCommentAssociationCheckAlias}.{_predefinedCommentAssociationTable.Columns[nameof(PredefinedCommentAssociation.ReferenceId)].Name}) > 0" + 
                                            $"  then CONVERT(bit, 1)");
            sqlCommandTextBuilder.Append($"   ELSE CONVERT(bit, 0)");
            sqlCommandTextBuilder.Append($"   END AS {nameof(DtoOverallPatientCommentState.HasComment)}");
            sqlCommandTextBuilder.Append($" FROM {_temporaryTableName} AS {temporaryIdsTableAlias}");
            sqlCommandTextBuilder.Append($" INNER JOIN {_predefinedCommentAssociationTable.Name} AS {distinctPredefinedCommentAssociationAlias}");
            sqlCommandTextBuilder.Append($" ON {distinctPredefinedCommentAssociationAlias}.{_predefinedCommentAssociationTable.Columns[nameof(PredefinedCommentAssociation.ReferenceId)].Name} = {temporaryIdsTableAlias}.{patientIdColumnName}");

            var sqlCommandText = sqlCommandTextBuilder.ToString();
            var command = databaseStoreService.GetDbCommandCreationService().Create(sqlCommandText, CommandType.Text);

            databaseStoreService.AssignTransactionOrConnection(command);

            return command;
        }

#pragma warning disable GCop611
        /// <summary>
        /// Creates the single-column table and, in the same batch, adds a primary key named after
        /// the table. This makes the IDs unique and keyed on the join column.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sqlCommandTextBuilder = new StringBuilder();

            sqlCommandTextBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
            sqlCommandTextBuilder.Append($" [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL);");
            sqlCommandTextBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)} ASC)");

            var sqlCommandText = sqlCommandTextBuilder.ToString();
            var command = dataStoreService.GetDbCommandCreationService().Create(sqlCommandText, CommandType.Text);

            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }
#pragma warning restore GCop611

        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sqlCommandTextBuilder = new StringBuilder();

            // The drop uses the same per-instance name as the create, insert and select commands.
            sqlCommandTextBuilder.Append($"DROP TABLE {_temporaryTableName};");

            var sqlCommandText = sqlCommandTextBuilder.ToString();
            var command = dataStoreService.GetDbCommandCreationService().Create(sqlCommandText, CommandType.Text);

            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> patientIds)
        {
            var sqlCommandTextBuilder = new StringBuilder();

            sqlCommandTextBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}])");

            var databaseParameterList = new List<IDbDataParameter>();
            var parameterNameCounter = 0;
            // Starts as a blank so the first SELECT has no UNION ALL before it; every later SELECT
            // gets one.
            var selectClause = " ";

#pragma warning disable CCSWE003
            foreach (var patientId in patientIds)
#pragma warning restore CCSWE003
            {
                var parameterName = $"@{nameof(TemporaryIdTable.PatientId)}{parameterNameCounter++}";
                var databaseParameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, patientId, false, PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.Guid);

                databaseParameterList.Add(databaseParameter);

                sqlCommandTextBuilder.Append($"{selectClause} SELECT {parameterName}");

                selectClause = " UNION ALL ";
            }

            var sqlCommandText = sqlCommandTextBuilder.ToString();
            var command = dataStoreService.GetDbCommandCreationService().Create(sqlCommandText, CommandType.Text);

            // Parameters are attached only after the command is created from the finished text.
            // The null-conditional skips the attach when the command has no parameter collection.
            foreach (var selectCommandParameter in databaseParameterList)
#pragma warning disable CCSCore003
                command.Parameters?.Add(selectCommandParameter);
#pragma warning restore CCSCore003

            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Uses double-checked locking. The unlocked check skips the lock once initialization is
        /// done, and the check inside the lock stops two threads that both passed the first check
        /// from loading twice.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized)
                return;

            lock (_initializationLocker)
            {
                if (_isInitialized)
                    return;

                // Looks up the table description mapped to PredefinedCommentAssociation. This
                // lookup is the only work done once per instance rather than once per evaluation.
                _predefinedCommentAssociationTable = _schemaInformationService[typeof(PredefinedCommentAssociation)];

                _isInitialized = true;
            }
        }
    }
}
