/*
 * Reads audiology test records from the patient-and-tests data store by patient, by one test
 * detail ID, or by a list of such IDs, each in a synchronous and an asynchronous form. Each public
 * method gets a started database store from the factory, builds a command through a private
 * helper, maps the rows to AudiologyTestInformation through the store's entities provider, and
 * logs and then rethrows any failure. Single-key lookups use a generated SELECT with one equality
 * filter. List lookups create a session temporary table, fill it with IDs in chunks of 50, join it
 * to the test table and then drop it, so these steps must run in that order on the same store.
 */
namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientAudiologyTest
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using PATH.Database.Contracts.Model.Schema.Column;
    using QuareVel.AdoNetCore.Contracts.Services.DataStore;
    using QuareVel.AdoNetCore.Contracts.Services.Entities;
    using QuareVel.AudiologyTestManagement.Model;
    using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest;
    using QuareVel.DataStore.Contracts.Services;
    using QuareVel.Logger.Contracts.Services;

    /// <summary>
    /// The <see cref="LoadPatientAudiologyTestDataAccessService"/> class.
    /// </summary>
    internal class LoadPatientAudiologyTestDataAccessService : ILoadPatientAudiologyTestDataAccessService
    {
        /// <summary>
        /// The logger service.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The data store factory service.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// The name of the temporary table for patient audiology load.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPATILOAD_{Guid.NewGuid().ToString().Replace("-", "_")}";

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadPatientAudiologyTestDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">
        /// The <see cref="ILogFactoryService"/> instance.
        /// </param>
        /// <param name="dataStoreFactoryService">
        /// The <see cref="IProvideDataStoreFactoryService"/> instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Is thrown when any of the required parameters is null.
        /// </exception>
        public LoadPatientAudiologyTestDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The log factory is used only to create the logger below, so it is not kept in a
            // field.
            ArgumentNullException.ThrowIfNull(logFactoryService);

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/>
        public IEnumerable<AudiologyTestInformation> LoadPatientAudiologyTestsByPatientId(Guid patientId)
        {
            // The store is obtained outside the try block, so a failure while getting it is not
            // logged here but still reaches the caller.
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // The helper throws ArgumentNullException for an empty patient ID. Because it runs
                // inside the try block, that error is logged before it is rethrown.
                IDbCommand loadAudiologyTestsByPatientIdCommand = GetLoadAudiologyTestsByPatientIdCommand(databaseStoreService, patientId);

                IProvideEntitiesService<AudiologyTestInformation> entitiesProvider = databaseStoreService.GetEntitiesProviderService<AudiologyTestInformation>();
                // Each row whose PatientId column equals the given ID is mapped to one
                // AudiologyTestInformation.
                IEnumerable<AudiologyTestInformation> audiologyTests = entitiesProvider.Get(loadAudiologyTestsByPatientIdCommand);

                return audiologyTests;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while loading audiology tests for patient ID \"{patientId}\".");
                // A bare throw rethrows the original exception and keeps its stack trace.
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<AudiologyTestInformation>> LoadPatientAudiologyTestsByPatientIdAsync(Guid patientId, CancellationToken cancellationToken)
        {
            // Same steps as the synchronous method, except that reading the rows is awaited with
            // the caller's cancellation token.
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                IDbCommand loadAudiologyTestsByPatientIdCommand = GetLoadAudiologyTestsByPatientIdCommand(databaseStoreService, patientId);

                IProvideEntitiesService<AudiologyTestInformation> entitiesProvider = databaseStoreService.GetEntitiesProviderService<AudiologyTestInformation>();
                IEnumerable<AudiologyTestInformation> audiologyTests = await entitiesProvider.GetAsync(loadAudiologyTestsByPatientIdCommand, cancellationToken);

                return audiologyTests;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while loading audiology tests for patient ID \"{patientId}\" (async).");
                throw;
            }
        }

        /// <inheritdoc/>
        public AudiologyTestInformation LoadPatientAudiologyTestById(Guid audiologyTestInformationId)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // The given ID is matched against the TestDetailId column, not against a patient
                // column.
                IDbCommand loadAudiologyTestByIdCommand = GetLoadAudiologyTestByIdCommand(databaseStoreService, audiologyTestInformationId);

                IProvideEntitiesService<AudiologyTestInformation> entitiesProvider = databaseStoreService.GetEntitiesProviderService<AudiologyTestInformation>();
                // FirstOrDefault keeps the first mapped row, or returns the default value when no
                // row matches, so a missing test does not throw here.
                AudiologyTestInformation audiologyTest = entitiesProvider.Get(loadAudiologyTestByIdCommand).FirstOrDefault();

                return audiologyTest;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while loading audiology tests for audiology test information ID \"{audiologyTestInformationId}\".");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<AudiologyTestInformation> LoadPatientAudiologyTestByIdAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                IDbCommand loadAudiologyTestByIdCommand = GetLoadAudiologyTestByIdCommand(databaseStoreService, audiologyTestInformationId);

                IProvideEntitiesService<AudiologyTestInformation> entitiesProvider = databaseStoreService.GetEntitiesProviderService<AudiologyTestInformation>();
                IEnumerable<AudiologyTestInformation> audiologyTests = await entitiesProvider.GetAsync(loadAudiologyTestByIdCommand, cancellationToken);
                // Like the synchronous lookup, this yields the default value when the awaited
                // result holds no rows.
                AudiologyTestInformation audiologyTest = audiologyTests.FirstOrDefault();

                return audiologyTest;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while loading audiology tests for audiology test information ID \"{audiologyTestInformationId}\" (async).");
                throw;
            }
        }

        /// <inheritdoc/>
        public IEnumerable<AudiologyTestInformation> LoadPatientAudiologyTestByIds(IEnumerable<Guid> audiologyTestInformationIds)
        {
            // A null sequence is rejected before any store or table work starts.
            ArgumentNullException.ThrowIfNull(audiologyTestInformationIds);

            // The input is materialized once, or reused if it is already an array, so the Skip and
            // Take below do not enumerate a lazy source again for every chunk.
            Guid[] testIdList = audiologyTestInformationIds as Guid[] ?? audiologyTestInformationIds.ToArray();
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Creates the temporary ID table. It must exist before any insert and before the
                // join below.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

                // Each insert carries one parameter and one SELECT branch per ID, so this value
                // caps how many of them a single statement holds.
                int chunkSize = 50; // fallback chunk size for client-server-architecture
                bool isDataAvailable = true;
                int processedIds = 0;

                // Insert all ids in the "query-/temp-table", since we have no information about any range within which the ids may have been updated or created.
                while (isDataAvailable)
                {
                    // Example: 120 IDs give chunks of 50, 50 and 20, and a fourth pass takes
                    // nothing and ends the loop. An empty input ends the loop on the first pass
                    // without any insert.
                    List<Guid> chunkTestIds = testIdList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkTestIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        IDbCommand insertIdsCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkTestIds);

                        // The scalar result is discarded; only the rows the insert adds to the
                        // table matter.
                        _ = databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsCommand);

                        // Advancing by the actual chunk count keeps the Skip offset correct when
                        // the last chunk is shorter than 50.
                        processedIds += chunkTestIds.Count;
                    }
                }

                // The inner join keeps only tests whose TestDetailId is in the table, so an ID
                // with no matching test is simply absent from the result. There is no ORDER BY, so
                // rows need not come back in input order.
                IDbCommand loadByIdsCommand = GetAudiologyTestLoadFromTempTableCommand(databaseStoreService);
                IProvideEntitiesService<AudiologyTestInformation> entitiesProvider = databaseStoreService.GetEntitiesProviderService<AudiologyTestInformation>();
                // ToList reads every row before the drop command below removes the table the query
                // joins on.
                List<AudiologyTestInformation> loadedAudiologyTests = entitiesProvider.Get(loadByIdsCommand).ToList();

                // Clean-up the "query-/temp-table".
                IDbCommand dropTempTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                // This point is reached only when every earlier step has succeeded.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTempTableCommand);

                return loadedAudiologyTests;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading audiology tests for audiology test information IDs.");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<AudiologyTestInformation>> LoadPatientAudiologyTestByIdsAsync(IEnumerable<Guid> audiologyTestInformationIds, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(audiologyTestInformationIds);

            Guid[] testIdList = audiologyTestInformationIds as Guid[] ?? audiologyTestInformationIds.ToArray();
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                // Runs the same create, chunked insert, join and drop sequence as the synchronous
                // method, awaiting each database step with the token.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

                int chunkSize = 50; // fallback chunk size for client-server-architecture
                bool isDataAvailable = true;
                int processedIds = 0;

                // Insert all ids in the "query-/temp-table", since we have no information about any range within which the ids may have been updated or created.
                while (isDataAvailable)
                {
                    // Checked before each chunk, so a cancellation between inserts stops the loop
                    // with OperationCanceledException, which the catch block logs and rethrows.
                    cancellationToken.ThrowIfCancellationRequested();

                    List<Guid> chunkTestIds = testIdList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkTestIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        IDbCommand insertIdsCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkTestIds);

                        _ = await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertIdsCommand, cancellationToken);

                        processedIds += chunkTestIds.Count;
                    }
                }

                IDbCommand loadByIdsCommand = GetAudiologyTestLoadFromTempTableCommand(databaseStoreService);
                IProvideEntitiesService<AudiologyTestInformation> entitiesProvider = databaseStoreService.GetEntitiesProviderService<AudiologyTestInformation>();
                // The awaited result is copied into a list before the temporary table is dropped.
                List<AudiologyTestInformation> loadedAudiologyTests = (await entitiesProvider.GetAsync(loadByIdsCommand, cancellationToken)).ToList();

                // Clean-up the "query-/temp-table".
                IDbCommand dropTempTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTempTableCommand, cancellationToken);

                return loadedAudiologyTests;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading audiology tests for audiology test information IDs (async).");
                throw;
            }
        }

        /// <summary>
        /// Gets a command to load audiology tests for a patient id.
        /// </summary>
        /// <param name="databaseStoreService">
        /// The database store service.
        /// </param>
        /// <param name="patientId">
        /// The patient id.
        /// </param>
        /// <returns>
        /// The load <see cref="IDbCommand"/> command.
        /// </returns>
        private static IDbCommand GetLoadAudiologyTestsByPatientIdCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid patientId)
        {
            ArgumentNullException.ThrowIfNull(databaseStoreService);

            // An empty GUID is refused here with ArgumentNullException.
            if (patientId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(patientId));
            }

            // UseAllColumns selects every mapped column, WhereColumnValue adds an equality filter
            // on the column mapped from PatientId, and GetSelectCommand builds the command against
            // this store.
            var loadByParentIdCommand = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>()
                .UseAllColumns()
                .WhereColumnValue(ati => ati.PatientId, patientId)
                .GetSelectCommand(databaseStoreService);

            return loadByParentIdCommand;
        }

        /// <summary>
        /// Gets a command to load a specific audiology test.
        /// </summary>
        /// <param name="databaseStoreService">
        /// The database store service.
        /// </param>
        /// <param name="audiologyTestInformationId">
        /// The information id of the audiology test.
        /// </param>
        /// <returns>
        /// The load <see cref="IDbCommand"/> command.
        /// </returns>
        private static IDbCommand GetLoadAudiologyTestByIdCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid audiologyTestInformationId)
        {
            ArgumentNullException.ThrowIfNull(databaseStoreService);

            if (audiologyTestInformationId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(audiologyTestInformationId));
            }

            // Builds the same generated SELECT as the patient lookup, but filters on the column
            // mapped from TestDetailId, which is also the key the list lookup joins on.
            IDbCommand loadByParentIdCommand = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>()
                .UseAllColumns()
                .WhereColumnValue(ati => ati.TestDetailId, audiologyTestInformationId)
                .GetSelectCommand(databaseStoreService);

            return loadByParentIdCommand;
        }

        /// <summary>
        /// Gets a command to load by ids from the temporary table.
        /// </summary>
        /// <param name="databaseStoreService">
        /// The database store service.
        /// </param>
        /// <returns>
        /// The select <see cref="IDbCommand"/> command.
        /// </returns>
        private IDbCommand GetAudiologyTestLoadFromTempTableCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {

            // The aliases let the column list and the ON clause name each of the two tables
            // without ambiguity.
            string audiologyTestInformationTableAlias = "ATI";
            string loadIdsTableAlias = "TMPIDS";

            IDatabaseTable audiologyTestInformationSchema = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>().
                                                        GetSchema();

            // Column names are requested with the ATI prefix so that they refer to the audiology
            // test table inside the join.
            string columnNames = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>().UseAllColumns()
                                                     .GetColumnNames(audiologyTestInformationTableAlias);

            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ");
            builder.Append($" {columnNames}");
            builder.Append($" FROM {_temporaryTableName} as {loadIdsTableAlias}");
            builder.Append($" INNER JOIN [{audiologyTestInformationSchema.Name}] as {audiologyTestInformationTableAlias}");
            // The resulting text has the form SELECT ATI columns FROM the temp table as TMPIDS
            // INNER JOIN the schema table as ATI ON ATI's TestDetailId column = TMPIDS.Id. The
            // property name is mapped to its database column through the schema, while the temp
            // table side uses the literal Id column created earlier.
            builder.Append($" ON {audiologyTestInformationTableAlias}.{audiologyTestInformationSchema.GetColumnName(nameof(AudiologyTestInformation.TestDetailId))} = {loadIdsTableAlias}.{nameof(TemporaryIdTable.Id)}");
            string loadByIdsCommandText = builder.ToString();

            IDbCommand loadByIdsCommand = databaseStoreService.GetDbCommandCreationService().Create(loadByIdsCommandText, commandType: CommandType.Text);
            // The command must run in the session that created the temporary table, because a
            // local temporary table is not visible to other connections.
            databaseStoreService.AssignTransactionOrConnection(loadByIdsCommand);

            return loadByIdsCommand;
        }

        /// <summary>
        /// Gets a command to create the temporary table.
        /// </summary>
        /// <param name="dataStoreService">
        /// The database store service.
        /// </param>
        /// <returns>
        /// The create <see cref="IDbCommand"/> command.
        /// </returns>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            // Create temporary id table.
            StringBuilder createTableBuilder = new StringBuilder();
            // Creates one non-nullable uniqueidentifier column named Id, matching the
            // nameof(TemporaryIdTable.Id) used by the insert and the join.
            createTableBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
            createTableBuilder.Append(" [Id] uniqueIdentifier NOT NULL);");
            // The primary key on Id allows each ID only once, so a repeated ID in the input makes
            // the insert fail on that key. The constraint name is bracketed because it contains
            // the # of the table name.
            createTableBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");

            string createTableCommandText = createTableBuilder.ToString();
            IDbCommand createTableCommand = dataStoreService.GetDbCommandCreationService().Create(createTableCommandText, commandType: CommandType.Text);
            // Connection and transaction are set directly from the store, so the table is created
            // in the session that the later insert, select and drop commands use.
            createTableCommand.Connection = dataStoreService.GetDbConnection();
            createTableCommand.Transaction = dataStoreService.GetDbTransaction();
            return createTableCommand;
        }

        /// <summary>
        /// Create drop temporary table command.
        /// </summary>
        /// <param name="dataStoreService">
        /// The database store service.
        /// </param>
        /// <returns>
        /// The drop <see cref="IDbCommand"/> command.
        /// </returns>
        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            // Drop temporary id table.
            StringBuilder createTableBuilder = new StringBuilder();
            // Removes the table built by GetCreateTemporaryIdTableCommand. It must run only after
            // the join query has been read in full.
            createTableBuilder.Append($"DROP TABLE {_temporaryTableName};");

            string createTableCommandText = createTableBuilder.ToString();
            IDbCommand createTableCommand = dataStoreService.GetDbCommandCreationService().Create(createTableCommandText, commandType: CommandType.Text);
            createTableCommand.Connection = dataStoreService.GetDbConnection();
            createTableCommand.Transaction = dataStoreService.GetDbTransaction();
            return createTableCommand;
        }

        /// <summary>
        /// Gets the insert ids command.
        /// </summary>
        /// <param name="dataStoreService">
        /// The database store service.
        /// </param>
        /// <param name="ids">
        /// The test detail ids.
        /// </param>
        /// <returns>
        /// The insert <see cref="IDbCommand"/> command.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Is thrown when any of the required parameters is null.
        /// </exception>
        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
        {
            ArgumentNullException.ThrowIfNull(dataStoreService);
            ArgumentNullException.ThrowIfNull(ids);

            StringBuilder insertTableCommandTextBuilder = new StringBuilder();
            insertTableCommandTextBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            int parameterIndex = 0;

            // The first SELECT is preceded by a space and each later one by UNION ALL. Two IDs
            // therefore give INSERT INTO the table ([Id]) SELECT @Id0 UNION ALL SELECT @Id1, which
            // adds both rows in one statement.
            string appendPrefix = " ";

            foreach (Guid id in ids)
            {
                // Names such as @Id0 and @Id1 stay unique within the command because the index
                // goes up by one for each ID.
                string parameterName = $"@{nameof(TemporaryIdTable.Id)}{parameterIndex}";
                // Each ID is passed as a typed uniqueidentifier parameter instead of being written
                // into the SQL text.
                IDbDataParameter parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id, parameterType: DatabaseColumnType.UniqueIdentifier);
                parameters.Add(parameter);
                insertTableCommandTextBuilder.Append($"{appendPrefix} SELECT {parameterName}");
                appendPrefix = " UNION ALL ";
                parameterIndex++;
            }

            string insertTableCommandText = insertTableCommandTextBuilder.ToString();
            IDbCommand insertTableCommand = dataStoreService.GetDbCommandCreationService().Create(insertTableCommandText, commandType: CommandType.Text);

            foreach (IDbDataParameter parameter in parameters)
            {
                // The null-conditional operator skips the add when the command exposes no
                // parameter collection.
                insertTableCommand.Parameters?.Add(parameter);
            }

            // The command is bound to the store's transaction or connection, so it writes to the
            // temporary table of the same session.
            dataStoreService.AssignTransactionOrConnection(insertTableCommand);

            return insertTableCommand;
        }

        /// <summary>
        /// The temporary id table.
        /// </summary>
        private static class TemporaryIdTable
        {
            /// <summary>
            /// Gets or sets the Id.
            /// </summary>
            public static Guid? Id { get; set; }
        }
    }
}
