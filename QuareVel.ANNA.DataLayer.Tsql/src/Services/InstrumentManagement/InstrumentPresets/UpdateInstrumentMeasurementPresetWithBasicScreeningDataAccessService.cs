/*
 * Sets the category to zero and stamps the modified time on a given set of instrument measurement
 * preset rows, using one UPDATE joined to a temporary table of ids. UpdateAsync first resolves the
 * preset table's schema through Initialize. It then creates the temporary table, fills it with
 * parameterized inserts of 50 ids at a time, runs the joined UPDATE and drops the table. The
 * temporary table name is fixed for each service instance, and the tempTableCreated flag decides
 * whether the finally block still has to drop it. A table whose name starts with '#' is local to
 * its T-SQL session, so each command builder attaches its command to the data store's connection
 * or transaction.
 */
namespace QuareVel.ANNA.DataLayer.Tsql.Services.InstrumentManagement.InstrumentPresets
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using AdoNetCore.Contracts.Services.DataStore;
    using Calendar.Contracts.Services;
    using DataStore.Contracts.Model;
    using DataStore.Contracts.Services;
    using PATH.Database.Contracts.Model.Schema.Column;
    using PATH.Database.Contracts.Services.Schema;
    using IoC.Contracts.Services;
    using Logger.Contracts.Services;
    using Model;
    using ANNA.DataLayer.Contracts.Services.InstrumentManagement.InstrumentPresets;
    using QuareVel.InstrumentManagement.Model;

    internal class UpdateInstrumentMeasurementPresetWithBasicScreeningDataAccessService : IUpdateInstrumentMeasurementPresetWithBasicScreeningDataAccessService
    {
        private readonly ILogger _logger;

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        private readonly IProvideSchemaInformationService _schemaInformationService;

        private readonly object _initializationLocker = new object();

        /// <summary>
        /// The '#' prefix makes this a local temporary table, and replacing the GUID's hyphens with
        /// underscores keeps the name a plain identifier. Every call on this instance reuses the
        /// same name.
        /// </summary>
        private readonly string _temporaryTableName = "#TMPJOB_" + Guid.NewGuid().ToString().Replace("-", "_");

        /// <summary>
        /// Set only inside the lock, after _tableInstrumentMeasurementPreset has been assigned.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Stays null until Initialize runs. The update builder throws InvalidOperationException
        /// while it is null.
        /// </summary>
        private IDatabaseTable? _tableInstrumentMeasurementPreset;

        /// <summary>
        /// logFactoryService and typeResolverService are used only here and are not stored. The
        /// schema service is resolved under the same signature that UpdateAsync uses to start the
        /// data store.
        /// </summary>
        public UpdateInstrumentMeasurementPresetWithBasicScreeningDataAccessService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(Signatures.DataStoreConfigurations);
        }

        /// <summary>
        /// A null sequence throws. An empty one still creates and drops the temporary table, runs
        /// an UPDATE that matches no rows and logs a count of 0.
        /// </summary>
        public async Task UpdateAsync(IEnumerable<Guid> instrumentMeasurementPresetIds, CancellationToken cancellationToken)
        {
            if (instrumentMeasurementPresetIds == null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPresetIds));
            }

            // Materializes the ids once, so that the repeated Skip/Take below does not enumerate
            // the caller's sequence again. An array is used as it is.
            var measurementPresetIds = instrumentMeasurementPresetIds as Guid[] ?? instrumentMeasurementPresetIds.ToArray();

            // This must run before GetInstrumentMeasurementPresetUpdateDbCommand, which needs the
            // resolved table schema.
            Initialize();

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStoreConfigurations);
            var tempTableCreated = false;

            try
            {
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
                // The flag is set only after the CREATE succeeds, so a failed create is not
                // followed by a DROP of a table that does not exist.
                tempTableCreated = true;
    
                // Each insert carries at most 50 GUID parameters. For example, 120 ids give
                // inserts of 50, 50 and 20, and the fourth pass gets an empty chunk and ends the
                // loop.
                const int chunkSize = 50;
    
                var isDataAvailable = true;
                var processedIds = 0;
    
                while (isDataAvailable)
                {
                    var chunkMeasurementPresetIds = measurementPresetIds.Skip(processedIds).Take(chunkSize).ToList();
    
                    if (!chunkMeasurementPresetIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var cn = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkMeasurementPresetIds);
            
                        // The scalar result of the INSERT is ignored; only its execution matters.
                        await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(cn, cancellationToken);
            
                        processedIds += chunkMeasurementPresetIds.Count;
                    }
                }
    
                var updateDbCommand = GetInstrumentMeasurementPresetUpdateDbCommand(databaseStoreService);
    
                // The count covers only rows whose id matched a row in the temporary table. Ids
                // that are not in the preset table are skipped without an error.
                var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateDbCommand, cancellationToken);

                // On an exception before this point, the cleanup block drops the table instead.
                var dropDbCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                // The flag is cleared before the DROP runs, so a DROP that fails is not attempted
                // a second time by the finally block.
                tempTableCreated = false;

                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropDbCommand, cancellationToken);

                _logger.Info($"Updated category of {affectedRecords} test presets.");
            }
            catch (Exception ex)
            when (ex.GetType() != typeof(DataStoreException)
                  && ex.GetType() != typeof(DataStoreConcurrencyException))
            {
                // The filter compares exact types. DataStoreException and
                // DataStoreConcurrencyException therefore pass through without being logged here,
                // while any type derived from them is logged and rethrown.
                _logger.Error(ex, "Failure while updating category for test presets to basic screening (async).");
                throw;
            }
            finally
            {
                if (tempTableCreated)
                {
                    // CancellationToken.None lets the cleanup DROP still run when the caller's
                    // token has already been cancelled.
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetDropTemporaryIdTableCommand(databaseStoreService), CancellationToken.None);
                }
            }
        }

        private IDbCommand GetInstrumentMeasurementPresetUpdateDbCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            if (dataStoreService == null)
            {
                throw new ArgumentNullException(nameof(dataStoreService));
            }

            if (_tableInstrumentMeasurementPreset == null)
            {
                throw new InvalidOperationException();
            }

            const string parameterCategory = "@Category";
            // The category value is the constant 0, sent as a byte.
            var dataParameterCategory = dataStoreService.GetDbCommandParameterService().Create(parameterCategory, 0, false, DatabaseColumnType.Byte, null, ParameterDirection.Input);
            
            const string parameterModified = "@Modified";
            // The timestamp is read when the command is built, so every row updated in this call
            // gets the same Modified value.
            var dataParameterModified = dataStoreService.GetDbCommandParameterService().Create(parameterModified, _dateTimeInformationService.Now, false, DatabaseColumnType.DateTimeOffset, null, ParameterDirection.Input);
            
            var parameters = new[]
                             {
                                 dataParameterCategory,
                                 dataParameterModified
                             };

            var builder = new StringBuilder();
            const string tableAliasDiagnoses = "PS";
            builder.Append($"UPDATE {tableAliasDiagnoses} SET ");
            // Columns are looked up by the model's property names, so the database column names
            // may differ from those property names.
            builder.Append($" {tableAliasDiagnoses}.{_tableInstrumentMeasurementPreset.Columns[nameof(InstrumentMeasurementPreset.Category)].Name} = {parameterCategory}");
            builder.Append($",{tableAliasDiagnoses}.{_tableInstrumentMeasurementPreset.Columns[nameof(InstrumentMeasurementPreset.Modified)].Name} = {parameterModified}");
            builder.Append($"       FROM {_tableInstrumentMeasurementPreset.Name}  AS {tableAliasDiagnoses}");
            builder.Append($" INNER JOIN {_temporaryTableName}");
            builder.Append($"         ON {_temporaryTableName}.{nameof(TemporaryIdTable.InstrumentMeasurementPresetId)} = {tableAliasDiagnoses}.{_tableInstrumentMeasurementPreset.Columns[nameof(InstrumentMeasurementPreset.Id)].Name}");

            var commandText = builder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text, null, null, parameters);

            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Creates a single NOT NULL uniqueidentifier column and makes it the primary key. A
        /// duplicate id in the input therefore makes its insert fail, and the exception leaves
        /// UpdateAsync.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sqlInsertMeasurementRecords = new StringBuilder();
            sqlInsertMeasurementRecords.Append($"CREATE TABLE {_temporaryTableName} (");
            sqlInsertMeasurementRecords.Append($" [{nameof(TemporaryIdTable.InstrumentMeasurementPresetId)}] uniqueIdentifier NOT NULL);");
            // The constraint name is bracketed because it contains the '#' of the table name.
            sqlInsertMeasurementRecords.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.InstrumentMeasurementPresetId)} ASC)");
            var sql = sqlInsertMeasurementRecords.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());

            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Unlike the other builders, this one sets the command's connection and transaction
        /// directly from the data store.
        /// </summary>
        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sqlInsertMeasurementRecords = new StringBuilder();
            sqlInsertMeasurementRecords.Append($"DROP TABLE {_temporaryTableName};");
            var sql = sqlInsertMeasurementRecords.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
        {
            var sqlInsertMeasurementRecords = new StringBuilder();
            sqlInsertMeasurementRecords.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.InstrumentMeasurementPresetId)}])");

            var parameters = new List<IDbDataParameter>();

            var nextParameterIndex = 0;

            // The separator is a single space before the first SELECT and " UNION ALL " before
            // each later one.
            var command = " ";
            foreach (var id in ids)
            {
                var parameterName = $"@{nameof(TemporaryIdTable.InstrumentMeasurementPresetId)}{nextParameterIndex++}";
                var parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id, false, DatabaseColumnType.Guid, null, ParameterDirection.Input);
                parameters.Add(parameter);

                sqlInsertMeasurementRecords.Append($"{command} SELECT {parameterName}");
                command = " UNION ALL ";
            }

            var sql = sqlInsertMeasurementRecords.ToString();

            // The command is created with no parameters, and the GUID parameters are added to it
            // one at a time afterwards.
            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());

            foreach (IDbDataParameter parameter in parameters)
            {
                dbCommand.Parameters?.Add(parameter);
            }

            dataStoreService.AssignTransactionOrConnection(dbCommand);

            return dbCommand;
        }

        /// <summary>
        /// Uses double-checked locking. The unlocked check returns quickly once the schema has been
        /// resolved, and the second check inside the lock stops a thread that waited for the lock
        /// from resolving it again.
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

                // Looks up the schema of the preset table by its model type.
                _tableInstrumentMeasurementPreset = _schemaInformationService[typeof(InstrumentMeasurementPreset)];

                _isInitialized = true;
            }
        }

        /// <summary>
        /// Used only through nameof to supply the temporary table's column name, so the SQL text in
        /// every builder stays in step with this property's name.
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid? InstrumentMeasurementPresetId { get; set; }

        }
    }
}
