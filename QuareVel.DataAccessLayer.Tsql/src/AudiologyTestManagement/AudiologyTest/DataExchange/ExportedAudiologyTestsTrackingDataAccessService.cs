/*
 * Records the date each audiology test was exported to a data exchange system by writing it into
 * that system's export-date column of the audiology test table. Each call first loads the id/date
 * pairs into a session temporary table with batched parameterized inserts. It then updates the
 * real table with one join against the temporary table and checks that the updated row count
 * equals the number of ids supplied. Finally it drops the temporary table. The table schema is
 * loaded once per instance. The synchronous and asynchronous entry points follow the same sequence
 * of steps.
 */
namespace QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest.DataExchange
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using AdoNetCore.Contracts.Services.DataStore;
    using DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
    using DataStore.Contracts.Model;
    using DataStore.Contracts.Services;
    using IoC.Contracts.Services;
    using Logger.Contracts.Services;
    using PATH.Database.Contracts.Model.Schema.Column;
    using PATH.Database.Contracts.Services.Schema;

    #endregion

    /// <summary>
    /// Only the two public tracking methods are entry points. The private builders each return a
    /// command that already has its transaction or connection assigned, so callers only execute it.
    /// </summary>
    internal class ExportedAudiologyTestsTrackingDataAccessService : ITrackExportedAudiologyTestDataAccessService
    {
        #region Fields

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Guards the one-time schema lookup in Initialize so concurrent first calls resolve the
        /// table only once.
        /// </summary>
        private readonly Object _initializationLocker = new Object();

        private readonly ILogger _logger;

        private readonly IProvideSchemaInformationService _schemaInformationService;

        /// <summary>
        /// The name is fixed for the lifetime of the instance, so every call reuses it and must
        /// drop the table before the next call creates it again. The leading "#" makes it a SQL
        /// Server local temporary table, which is visible only to the session that created it.
        /// Dashes are replaced with underscores because a hyphen is not valid in an unquoted
        /// identifier.
        /// </summary>
        private readonly String _temporaryTableName = $"#TMPATEXPTRK_{Guid.NewGuid().ToString().Replace("-", "_")}";

        /// <summary>
        /// Stays null until Initialize runs. GetTrackAudiologyTestUpdateCommand reads its columns
        /// and name, so Initialize must be called before that command is built.
        /// </summary>
        private IDatabaseTable _audiologyTestTable;

        private Boolean _isInitialized;

        #endregion

        #region Constructors

        /// <summary>
        /// The schema service and the data store are both resolved with the same
        /// DataStorePatientAndTests registration key. That keeps the table metadata consistent with
        /// the database the commands run against.
        /// </summary>
        public ExportedAudiologyTestsTrackingDataAccessService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The keys are audiology test ids and the values are the export dates to store for them.
        /// An empty dictionary returns before a data store is started, so it makes no database
        /// calls.
        /// </summary>
        public void TrackExportedAudiologyTestIds(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> exportedAudiologyTestIds)
        {
            if (dataExchangeSystemId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(dataExchangeSystemId));
            }

            if (exportedAudiologyTestIds == null)
            {
                throw new ArgumentNullException(nameof(exportedAudiologyTestIds));
            }

            var exportedAudiologyTests = exportedAudiologyTestIds.ToArray();

            if (!exportedAudiologyTests.Any())
            {
                return;
            }

            // Every command below is tied to this store through AssignTransactionOrConnection. The
            // temporary table therefore exists for the creating, filling, updating and dropping
            // steps alike.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            // Tells the catch block whether a drop is needed. If creation itself fails, there is
            // nothing to remove.
            var isTemporaryTableCreated = false;

            try
            {
                // Runs inside the try block, so a schema lookup failure is logged and rethrown
                // like any other failure.
                Initialize();

                var stopwatch = new Stopwatch();

                stopwatch.Start();

                var numberOfAudiologyTestsToTrack = exportedAudiologyTestIds.Count;

                stopwatch.Start();

                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
                isTemporaryTableCreated = true;

                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                // Each entry adds two parameters, so a chunk of 50 produces 100 parameters per
                // INSERT. For example, 120 ids give chunks of 50, 50 and 20. Skip(120) then yields
                // nothing and the loop ends after three inserts.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                while (isDataAvailable)
                {
                    // Copying each chunk into a dictionary gives
                    // GetInsertIdsIntoTemporaryIdTableCommand the read-only dictionary it expects.
                    var chunkExportedAudiologyTests = exportedAudiologyTestIds.Skip(processedIds).Take(chunkSize).ToDictionary(x => x.Key, x => x.Value);

                    if (!chunkExportedAudiologyTests.Any())
                    {
                        isDataAvailable = false;

                        continue;
                    }

                    var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkExportedAudiologyTests);

                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);

                    // Advancing by the actual chunk count, not by chunkSize, lets the last,
                    // shorter chunk move the offset exactly to the end.
                    processedIds += chunkExportedAudiologyTests.Count;
                }

                stopwatch.Stop();

                _logger.Debug($"Insert of {numberOfAudiologyTestsToTrack} exported audiology test IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                // An unsupported system id throws here, after the temporary table exists, so the
                // catch block still drops it.
                var dbCommand = GetTrackAudiologyTestUpdateCommand(databaseStoreService, dataExchangeSystemId);
                var commandExecutionService = databaseStoreService.GetDbCommandExecutionService();
                var affectedRows = commandExecutionService.ExecuteNonQuery(dbCommand);

                // The temporary table's primary key keeps ids unique, so each id should update
                // exactly one row. Suppose 10 ids are supplied. If only 9 exist in the audiology
                // test table, affectedRows is 9 and the call fails. If a TestDetailId matched two
                // rows, the count would exceed 10 and also fail.
                if (affectedRows != numberOfAudiologyTestsToTrack)
                {
                    throw new DataStoreException($"Tracking exported audiology test records failed since the number of audiology tests to track ({numberOfAudiologyTestsToTrack}) doesn't match the affected records of the update ({affectedRows}).");
                }

                stopwatch.Stop();

                _logger.Debug($"Tracking {numberOfAudiologyTestsToTrack} exported audiology test records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();

                // The drop is the last step of the success path, which frees the fixed table name
                // for the next call on this instance.
                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);

                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);

                stopwatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while tracking exported audiology tests.");

                // Without this drop, the next call on the same session would fail to create a
                // table with the same name.
                if (isTemporaryTableCreated)
                {
                    // A failure here is logged but not rethrown, so the caller still receives the
                    // original exception.
                    try
                    {
                        databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryIdTableCommand(databaseStoreService));
                    }
                    catch (Exception dropException)
                    {
                        _logger.Error(dropException, $"Failure while dropping temporary table \"{_temporaryTableName}\".");
                    }
                }

                // The bare throw rethrows the original exception with its stack trace after
                // logging and cleanup.
                throw;
            }
        }

        public async Task TrackExportedAudiologyTestIdsAsync(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> exportedAudiologyTestIds, CancellationToken cancellationToken)
        {
            // Declared before validation, unlike in the synchronous method. Its value only matters
            // inside the catch block.
            var isTemporaryTableCreated = false;

            if (dataExchangeSystemId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(dataExchangeSystemId));
            }

            if (exportedAudiologyTestIds == null)
            {
                throw new ArgumentNullException(nameof(exportedAudiologyTestIds));
            }

            var exportedAudiologyTests = exportedAudiologyTestIds.ToArray();

            if (!exportedAudiologyTests.Any())
            {
                return;
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                Initialize();

                var stopwatch = new Stopwatch();

                stopwatch.Start();

                var numberOfAudiologyTestsToTrack = exportedAudiologyTestIds.Count;

                stopwatch.Start();

                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
                isTemporaryTableCreated = true;

                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkExportedAudiologyTests = exportedAudiologyTestIds.Skip(processedIds).Take(chunkSize).ToDictionary(x => x.Key, x => x.Value);

                    if (!chunkExportedAudiologyTests.Any())
                    {
                        isDataAvailable = false;

                        continue;
                    }

                    var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkExportedAudiologyTests);

                    // The cancellation token is passed to every database command. A cancellation
                    // goes through the same catch path: it is logged, the table is dropped and the
                    // exception is rethrown.
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);

                    processedIds += chunkExportedAudiologyTests.Count;
                }

                stopwatch.Stop();

                _logger.Debug($"Insert of {numberOfAudiologyTestsToTrack} exported audiology test IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                var dbCommand = GetTrackAudiologyTestUpdateCommand(databaseStoreService, dataExchangeSystemId);
                var commandExecutionService = databaseStoreService.GetDbCommandExecutionService();
                var affectedRows = await commandExecutionService.ExecuteNonQueryAsync(dbCommand, cancellationToken);

                if (affectedRows != numberOfAudiologyTestsToTrack)
                {
                    throw new DataStoreException($"Tracking exported audiology test records failed since the number of audiology tests to track ({numberOfAudiologyTestsToTrack}) doesn't match the affected records of the update ({affectedRows}).");
                }

                stopwatch.Stop();

                _logger.Debug($"Tracking {numberOfAudiologyTestsToTrack} exported audiology test records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();

                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);

                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);

                stopwatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while tracking exported audiology tests.");

                if (isTemporaryTableCreated)
                {
                    try
                    {
                        // The cleanup drop runs synchronously and without the token, so it still
                        // runs after the operation has been cancelled.
                        databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryIdTableCommand(databaseStoreService));
                    }
                    catch (Exception dropException)
                    {
                        _logger.Error(dropException, $"Failure while dropping temporary table \"{_temporaryTableName}\".");
                    }
                }

                throw;
            }
        }

        /// <summary>
        /// Builds one UPDATE … FROM … INNER JOIN statement. The aliases replace the long table
        /// names in both the SET clause and the join condition. For a supported system the text
        /// reads: UPDATE AT SET AT.&lt;export column&gt; = TMP.ExportDate FROM &lt;table&gt; AS AT
        /// INNER JOIN #TMPATEXPTRK_… AS TMP ON TMP.AudiologyTestId = AT.&lt;TestDetailId
        /// column&gt;.
        /// </summary>
        private System.Data.IDbCommand GetTrackAudiologyTestUpdateCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid dataExchangeSystemId)
        {
            var sqlBuilder = new StringBuilder();
            var targetTable = "AT";
            var tempTable = "TMP";

            sqlBuilder.Append($"UPDATE {targetTable} SET ");

            // Each supported data exchange system id selects its own export-date column. Any other
            // id reaches the final else branch and throws NotSupportedException.
            if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeAnnaXimple)
            {
                sqlBuilder.Append($" {targetTable}.{_audiologyTestTable.Columns["ExportXmlDate"].Name} = {tempTable}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeHiTrackCsv)
            {
                sqlBuilder.Append($" {targetTable}.{_audiologyTestTable.Columns["ExportHiTrackDate"].Name} = {tempTable}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeOz7)
            {
                sqlBuilder.Append($" {targetTable}.{_audiologyTestTable.Columns["ExportOzDate"].Name} = {tempTable}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeZalrorioAudble)
            {
                sqlBuilder.Append($" {targetTable}.{_audiologyTestTable.Columns["ExportAudbleDate"].Name} = {tempTable}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeBavariaSolronor)
            {
                sqlBuilder.Append($" {targetTable}.{_audiologyTestTable.Columns["ExportBavariaSolronorDate"].Name} = {tempTable}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else
            {
                throw new NotSupportedException($"Can't load candidates for data exchange system \"{dataExchangeSystemId}\" since it is not supported.");
            }

            // Column and table names come from the schema service rather than literals in the
            // text, so the statement follows the mapped physical names. Only the parameter values
            // are bound, while identifiers are concatenated directly into the text.
            sqlBuilder.Append($"       FROM {_audiologyTestTable.Name} AS {targetTable}");
            sqlBuilder.Append($" INNER JOIN {this._temporaryTableName} AS {tempTable}");
            sqlBuilder.Append($"         ON {tempTable}.{nameof(TemporaryIdTable.AudiologyTestId)} = {targetTable}.{this._audiologyTestTable.Columns["TestDetailId"].Name}");

            var commandText = sqlBuilder.ToString();
            var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(commandText);

            databaseStoreService.AssignTransactionOrConnection(dbCommand);

            return dbCommand;
        }

        /// <summary>
        /// Produces two statements in one command text: the CREATE TABLE, then an ALTER TABLE that
        /// adds the primary key. The key rejects duplicate ids and supports the join in the update.
        /// </summary>
        private System.Data.IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandTextBuilder = new StringBuilder();

            commandTextBuilder.Append($"CREATE TABLE {_temporaryTableName} (");

            // Column names come from nameof on TemporaryIdTable, so they stay identical in the
            // CREATE, INSERT and UPDATE texts.
            commandTextBuilder.Append($" [{nameof(TemporaryIdTable.AudiologyTestId)}] uniqueIdentifier NOT NULL");
            commandTextBuilder.Append($",[{nameof(TemporaryIdTable.ExportDate)}] DateTime);");
            // In SQL Server, constraint names on temporary tables must be unique across sessions.
            // A fresh 32-digit GUID in "N" format makes each creation use a new name.
            commandTextBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.AudiologyTestId)} ASC)");

            var commandText = commandTextBuilder.ToString();
            System.Data.IDbCommand result = dataStoreService.GetDbCommandCreationService().Create(commandText);

            dataStoreService.AssignTransactionOrConnection(result);

            return result;
        }

        /// <summary>
        /// The builder is used both on the success path and in the catch blocks, so the same text
        /// drops the table in either case.
        /// </summary>
        private System.Data.IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandTextBuilder = new StringBuilder();

            commandTextBuilder.Append($"DROP TABLE {this._temporaryTableName};");

            var commandText = commandTextBuilder.ToString();
            var result = dataStoreService.GetDbCommandCreationService().Create(commandText);

            dataStoreService.AssignTransactionOrConnection(result);

            return result;
        }

        private System.Data.IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IReadOnlyDictionary<Guid, DateTime> exportedAudiologyTests)
        {
            if (dataStoreService == null)
            {
                throw new ArgumentNullException(nameof(dataStoreService));
            }

            if (exportedAudiologyTests == null)
            {
                throw new ArgumentNullException(nameof(exportedAudiologyTests));
            }

            var commandTextsBuilder = new StringBuilder();

            commandTextsBuilder.Append($"INSERT INTO {this._temporaryTableName} ([{nameof(TemporaryIdTable.AudiologyTestId)}], [{nameof(TemporaryIdTable.ExportDate)}])");

            var dbCommandParameters = new List<System.Data.IDbDataParameter>();
            // The running suffix gives each row its own parameter names, so values from different
            // rows never share a name.
            var parameterIdSuffix = 0;
            // Starts as a space so the first SELECT follows the column list directly. Afterwards
            // it switches to " UNION ALL " to join the later rows.
            var selectionSeparator = " ";

            foreach (var exportedAudiologyTest in exportedAudiologyTests)
            {
                // "UNION ALL" allows to insert multiple values with a single command (each row is processed by a subquery selecting its individual values)

                // Insert AudiologyTestId column
                var audiologyTestIdParameterName = $"@{nameof(TemporaryIdTable.AudiologyTestId)}{parameterIdSuffix}";
                var audiologyTestIdParameter = dataStoreService.GetDbCommandParameterService().Create(audiologyTestIdParameterName, exportedAudiologyTest.Key, parameterType: DatabaseColumnType.Guid);
                dbCommandParameters.Add(audiologyTestIdParameter);

                // Insert ExportDate column value
                var exportDateParameterName = $"@{nameof(TemporaryIdTable.ExportDate)}{parameterIdSuffix}";
                var exportDateParameter = dataStoreService.GetDbCommandParameterService().Create(exportDateParameterName, exportedAudiologyTest.Value, parameterType: DatabaseColumnType.DateTime);
                dbCommandParameters.Add(exportDateParameter);

                commandTextsBuilder.Append($"{selectionSeparator} SELECT {audiologyTestIdParameterName}, {exportDateParameterName}");

                selectionSeparator = " UNION ALL ";
                parameterIdSuffix++;
            }

            var commandText = commandTextsBuilder.ToString();
            var result = dataStoreService.GetDbCommandCreationService().Create(commandText);

            foreach (var dbCommandParameter in dbCommandParameters)
            {
                // Parameters are collected first and attached only after the command exists,
                // because the command is created from the finished text.
                result.Parameters?.Add(dbCommandParameter);
            }

            dataStoreService.AssignTransactionOrConnection(result);

            return result;
        }

        /// <summary>
        /// Uses double-checked locking. The unlocked check avoids taking the lock once initialized,
        /// and the second check inside the lock stops a thread that waited from repeating the
        /// lookup.
        /// </summary>
        private void Initialize()
        {
            if (this._isInitialized)
            {
                return;
            }

            lock (this._initializationLocker)
            {
                if (this._isInitialized)
                {
                    return;
                }

                // Looks up the table mapped to AudiologyTestInformation in the schema service. The
                // update builder later reads this table's name and columns.
                var databaseSchema = this._schemaInformationService[typeof(QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation)];

                this._audiologyTestTable = databaseSchema;
                // The flag is set only after the table is assigned. A thread that sees it as true
                // therefore also sees a usable table reference.
                this._isInitialized = true;
            }
        }

        #endregion

        /// <summary>
        /// Its properties are used only through nameof, which supplies the temporary table's column
        /// names at compile time. Their static values are never read or written.
        /// </summary>
        private static class TemporaryIdTable
        {
            #region Properties

            public static Guid AudiologyTestId { get; set; }

            public static DateTime ExportDate { get; set; }

            #endregion
        }
    }
}
