/*
 * Records, for a batch of exported patients, the date each one was sent to a given data exchange
 * system, by writing it into that system's export date column of the patient table. The IDs and
 * dates are first loaded into a session-local temporary table through chunked, parameterised
 * inserts. A single joined UPDATE then copies the dates across, and the table is dropped
 * afterwards. The patient table's schema is looked up lazily, once per instance, and supplies the
 * real column names for the update. Both entry points run this sequence, require the update to
 * touch exactly as many rows as patients were passed, and log and rethrow any failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using Patient = QuareVel.PatientManagement.Model.Patient;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.DataExchange
{
    internal class TrackExportedPatientsDataAccessService : ITrackExportedPatientDataAccessService
    {
        /// <summary>
        /// It is never instantiated or assigned, and its property names serve, through nameof, as
        /// the temporary table's column names. Renaming a property changes the insert and update
        /// text, while the CREATE TABLE text keeps its literal [PatientId] and [ExportDate].
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid PatientId { get; set; }
            public static DateTime ExportDate { get; set; }
        }

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideSchemaInformationService _schemaInformationService;
        /// <summary>
        /// Holds the patient table's schema. It stays null until Initialize runs, and
        /// GetTrackPatientUpdateCommand refuses to build without it.
        /// </summary>
        private IDatabaseTable _patientTable;

        /// <summary>
        /// Read once outside and once inside the lock held on _initializationLocker, so concurrent
        /// first calls load the schema only once.
        /// </summary>
        private bool _isInitialized;
        private readonly object _initializationLocker = new object();
        /// <summary>
        /// The leading # makes SQL Server treat the table as a local temporary table that is
        /// visible only to the session that created it. The name is fixed per service instance. The
        /// Guid's hyphens are replaced with underscores because hyphens aren't allowed in an
        /// unquoted identifier, so the Guid's five groups end up joined by underscores.
        /// </summary>
        private readonly string _temporaryTableName = "#TMPPATEXPTRK_" + Guid.NewGuid().ToString().Replace("-", "_");

        public TrackExportedPatientsDataAccessService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (typeResolverService == null) throw new ArgumentNullException(nameof(typeResolverService));
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            // The schema service is resolved under the same key that is later used to fetch the
            // data store, so schema and commands refer to the same registration.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void TrackExportedPatientIds(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> exportedPatients)
        {
            // An empty system ID is rejected up front as out of range. A non-empty but unknown ID
            // is only rejected when the update command is built.
            if (dataExchangeSystemId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(dataExchangeSystemId));
            if (exportedPatients == null) throw new ArgumentNullException(nameof(exportedPatients));
            // An empty dictionary returns before any store is fetched or any table is created.
            if (!exportedPatients.ToArray().Any())
            {
                return;
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                // This has to run before GetTrackPatientUpdateCommand, which throws
                // InvalidOperationException while _patientTable is still null.
                Initialize();

                var stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();
                var numberOfPatientsToTrack = exportedPatients.Count;

                stopwatch.Start();
                // The create, the inserts, the update and the drop all go through this one store
                // service. This matters because the # table exists only within the session that
                // created it.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                stopwatch.Start();
                // Each patient needs two parameters, so a full chunk of 50 sends 100 parameters
                // with a single INSERT.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                // Example with 120 patients: chunks of 50, 50 and 20 move processedIds to 50, 100
                // and 120. Skip(120) then yields an empty chunk, and the loop ends.
                while (isDataAvailable)
                {
                    // ToDictionary copies the current slice into a dictionary, which satisfies the
                    // read-only dictionary parameter of the insert builder.
                    var chunkExportedPatients = exportedPatients.Skip(processedIds).Take(chunkSize).ToDictionary(x => x.Key, x => x.Value);

                    if (!chunkExportedPatients.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var temporaryIdTableInsertingCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkExportedPatients);
                        databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(temporaryIdTableInsertingCommand);
                        processedIds += chunkExportedPatients.Count;
                    }
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {numberOfPatientsToTrack} exported patient IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                stopwatch.Start();
                // The update sets the chosen export column on every patient whose Id appears as a
                // PatientId in the temporary table.
                var trackPatientUpdateCommand = GetTrackPatientUpdateCommand(databaseStoreService, dataExchangeSystemId);
                var executionService = databaseStoreService.GetDbCommandExecutionService();
                var rowsAffected = executionService.ExecuteNonQuery(trackPatientUpdateCommand);
                // Dictionary keys are unique and PatientId is the temporary table's primary key,
                // so each passed ID can match at most one row there. Any mismatch, such as 118
                // updated rows for 120 passed IDs, raises a DataStoreException.
                if (rowsAffected != numberOfPatientsToTrack)
                {
                    throw new DataStoreException($"Tracking exported patient records failed since the number of patients to track ({numberOfPatientsToTrack}) doesn't match the affected records of the update ({rowsAffected}).");
                }

                stopwatch.Stop();
                _logger.Debug($"Tracking {numberOfPatientsToTrack} exported patients records took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Restart();
                var temporaryIdTableDropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(temporaryIdTableDropCommand);
                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while tracking exported patient.");
                throw;
            }
        }

        /// <summary>
        /// Runs the same sequence as TrackExportedPatientIds, using the async execution methods and
        /// the caller's cancellation token. The empty check, Initialize and command building remain
        /// synchronous.
        /// </summary>
        public async Task TrackExportedPatientIdsAsync(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> exportedPatients, CancellationToken cancellationToken)
        {
            if (dataExchangeSystemId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(dataExchangeSystemId));
            if (exportedPatients == null) throw new ArgumentNullException(nameof(exportedPatients));
            if (!exportedPatients.ToArray().Any())
            {
                return;
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                Initialize();

                var stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();
                var numberOfPatientsToTrack = exportedPatients.Count;

                stopwatch.Start();
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms (async)");
                stopwatch.Reset();

                stopwatch.Start();
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    var chunkExportedPatients = exportedPatients.Skip(processedIds).Take(chunkSize).ToDictionary(x => x.Key, x => x.Value);

                    if (!chunkExportedPatients.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var temporaryIdTableInsertingCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkExportedPatients);
                        await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(temporaryIdTableInsertingCommand, cancellationToken);
                        processedIds += chunkExportedPatients.Count;
                    }
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {numberOfPatientsToTrack} exported patient IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms (async)");
                stopwatch.Reset();

                stopwatch.Start();
                var trackPatientUpdateCommand = GetTrackPatientUpdateCommand(databaseStoreService, dataExchangeSystemId);
                var executionService = databaseStoreService.GetDbCommandExecutionService();
                var rowsAffected = await executionService.ExecuteNonQueryAsync(trackPatientUpdateCommand, cancellationToken);
                if (rowsAffected != numberOfPatientsToTrack)
                {
                    throw new DataStoreException($"Tracking exported patient records failed since the number of patients to track ({numberOfPatientsToTrack}) doesn't match the affected records of the update ({rowsAffected}) (async).");
                }

                stopwatch.Stop();
                _logger.Debug($"Tracking {numberOfPatientsToTrack} exported patients records took {stopwatch.ElapsedMilliseconds:N0} ms (async)");
                stopwatch.Restart();
                var temporaryIdTableDropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(temporaryIdTableDropCommand, cancellationToken);
                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms (async)");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while tracking exported patient (async).");
                throw;
            }
        }

        /// <summary>
        /// Builds a T-SQL UPDATE ... FROM with an inner join of the form UPDATE PAT SET
        /// PAT.&lt;export column&gt; = TMP.ExportDate FROM &lt;patient table&gt; AS PAT INNER JOIN
        /// &lt;temp table&gt; AS TMP ON TMP.PatientId = PAT.&lt;id column&gt;. Only patients
        /// present in the temporary table are touched.
        /// </summary>
        private IDbCommand GetTrackPatientUpdateCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid dataExchangeSystemId)
        {
            if (_patientTable == null)
            {
                throw new InvalidOperationException("_patientTable is undefined");
            }

            var commandTextBuilder = new StringBuilder();
            var patientAlias = "PAT";
            var temporaryTableAlias = "TMP";

            commandTextBuilder.Append($"UPDATE {patientAlias} SET ");
            // Each of the six recognised system IDs selects its own export date property. The
            // schema's Columns lookup maps that property name to the real database column name, so
            // the model and the table may use different names.
            if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeAnnaXimple)
            {
                commandTextBuilder.Append($" {patientAlias}.{_patientTable.Columns[nameof(Patient.ExportXmlDate)].Name} = {temporaryTableAlias}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeHiTrackCsv)
            {
                commandTextBuilder.Append($" {patientAlias}.{_patientTable.Columns[nameof(Patient.ExportHiTrackDate)].Name} = {temporaryTableAlias}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeOz7)
            {
                commandTextBuilder.Append($" {patientAlias}.{_patientTable.Columns[nameof(Patient.ExportOzDate)].Name} = {temporaryTableAlias}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeZalrorioAudble)
            {
                commandTextBuilder.Append($" {patientAlias}.{_patientTable.Columns[nameof(Patient.ExportAudbleDate)].Name} = {temporaryTableAlias}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeBavariaSolronor)
            {
                commandTextBuilder.Append($" {patientAlias}.{_patientTable.Columns[nameof(Patient.ExportBavariaSolronorDate)].Name} = {temporaryTableAlias}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeExcel)
            {
                commandTextBuilder.Append($" {patientAlias}.{_patientTable.Columns[nameof(Patient.ExportExcelDate)].Name} = {temporaryTableAlias}.{nameof(TemporaryIdTable.ExportDate)}");
            }
            else
            {
                // Any other ID ends here, and by this point the temporary table has already been
                // created and filled.
                throw new NotSupportedException($"Can't load candidates for data exchange system \"{dataExchangeSystemId}\" since it is not supported.");
            }

            // The leading spaces in each appended fragment keep the clauses separated in the final
            // command text.
            commandTextBuilder.Append($"       FROM {_patientTable.Name} AS {patientAlias}");
            commandTextBuilder.Append($" INNER JOIN {_temporaryTableName} AS {temporaryTableAlias}");
            commandTextBuilder.Append($"         ON {temporaryTableAlias}.{nameof(TemporaryIdTable.PatientId)} = {patientAlias}.{_patientTable.Columns[nameof(Patient.Id)].Name}");

            var commandText = commandTextBuilder.ToString();
            var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(commandText);
            databaseStoreService.AssignTransactionOrConnection(dbCommand);
            return dbCommand;
        }

        /// <summary>
        /// The column names are written literally here and must equal the nameof values used by the
        /// insert and the update. PatientId is NOT NULL because it becomes the primary key. The
        /// constraint name embeds the per-instance table name, because constraint names on
        /// temporary tables share tempdb's namespace across sessions.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandTextBuilder = new StringBuilder();
            commandTextBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
            commandTextBuilder.Append(" [PatientId] uniqueIdentifier NOT NULL");
            commandTextBuilder.Append(",[ExportDate] DateTime);");
            commandTextBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)} ASC)");
            var commandText = commandTextBuilder.ToString();
            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText);
            dataStoreService.AssignTransactionOrConnection(dbCommand);
            return dbCommand;
        }

        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandTextBuilder = new StringBuilder();
            // This is the last command of a tracking run and removes the session's temporary
            // table.
            commandTextBuilder.Append($"DROP TABLE {_temporaryTableName};");
            var commandText = commandTextBuilder.ToString();
            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText);
            dataStoreService.AssignTransactionOrConnection(dbCommand);
            return dbCommand;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IReadOnlyDictionary<Guid, DateTime> exportedPatients)
        {
            if (dataStoreService == null) throw new ArgumentNullException(nameof(dataStoreService));
            if (exportedPatients == null) throw new ArgumentNullException(nameof(exportedPatients));

            var commandTextBuilder = new StringBuilder();
            commandTextBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}], [{nameof(TemporaryIdTable.ExportDate)}])");

            var dbParameters = new List<IDbDataParameter>();
            // The counter i restarts at 0 for every chunk. Each chunk is a separate command with
            // its own parameter set, so repeated names across chunks don't collide.
            var i = 0;
            // The first SELECT is preceded by a plain space, and every later SELECT is preceded by
            // UNION ALL.
            var sqlAdditionalCommandText = " ";
            foreach (var isUpdated in exportedPatients)
            {
                var patientIdParameterName = $"@{nameof(TemporaryIdTable.PatientId)}{i}";
                // The dictionary key is bound as a uniqueidentifier and the value as a datetime,
                // which matches the column types of the temporary table.
                var patientIdParameter = dataStoreService.GetDbCommandParameterService().Create(patientIdParameterName, isUpdated.Key, false, DatabaseColumnType.Uniqueidentifier);
                dbParameters.Add(patientIdParameter);

                var exportDateParameterName = $"@{nameof(TemporaryIdTable.ExportDate)}{i}";
                var exportDateParameter = dataStoreService.GetDbCommandParameterService().Create(exportDateParameterName, isUpdated.Value, false, DatabaseColumnType.Datetime);
                dbParameters.Add(exportDateParameter);

                commandTextBuilder.Append($"{sqlAdditionalCommandText} SELECT {patientIdParameterName}, {exportDateParameterName}");

                sqlAdditionalCommandText = " UNION ALL ";
                i++;
            }

            var commandText = commandTextBuilder.ToString();
            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText);
            // Parameters are attached only after the command has been created from the finished
            // text, because the text has to list every parameter name first.
            foreach (var dbParameter in dbParameters)
            {
                dbCommand.Parameters?.Add(dbParameter);
            }

            dataStoreService.AssignTransactionOrConnection(dbCommand);
            return dbCommand;
        }

        /// <summary>
        /// The outer check avoids taking the lock once loading is done. The inner check stops a
        /// thread that was waiting on the lock from repeating the lookup.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized) return;

            lock (_initializationLocker)
            {
                if (_isInitialized) return;

                // The schema is read on first use rather than in the constructor, so creating the
                // service performs no schema lookup.
                _patientTable = _schemaInformationService[typeof(Patient)];
                _isInitialized = true;
            }
        }
    }
}
