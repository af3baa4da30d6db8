/*
 * Loads screening overview rows for a chunk of patient IDs from the patient-and-tests SQL Server
 * data store. Each call creates a session temporary table, fills it with the chunk's IDs through
 * one parameterized insert, then runs a single SELECT. That SELECT inner-joins the patient table
 * to the temporary table and left-joins screening information, the patient's own contact
 * association and the contact. Table and column names come from schema information resolved in the
 * constructor and read lazily on first use. Every command is bound to the store's current
 * connection and transaction, and the temporary table is dropped before the call returns, on
 * failure as well. Get and GetAsync follow the same order of steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;
using QuareVel.ANNA.DataLayer.Tsql.Model;
using QuareVel.ANNA.Dto.PatientManagement.Results;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.ANNA.DataLayer.Tsql.Services.PatientManagement;

/// <summary>
/// Implements the screening overview contract by building T-SQL text at runtime from schema
/// metadata rather than from fixed table names.
/// </summary>
internal class JoinPatientScreeningOverviewDataAccessService : IProvidePatientScreeningOverviewDataAccessService
{
    private readonly ILogger mLogger;
    private readonly IProvideDataStoreFactoryService mDataStoreFactoryService;
    /// <summary>
    /// The four lazy tables defer schema lookups until the first query is built, so constructing
    /// the service does not touch the schema information.
    /// </summary>
    private readonly Lazy<IDatabaseTable> mLazyPatientTable;
    private readonly Lazy<IDatabaseTable> mLazyContactTable;
    private readonly Lazy<IDatabaseTable> mLazyPatientContactAssociationTable;
    private readonly Lazy<IDatabaseTable> mLazyPatientScreeningInformationTable;
    /// <summary>
    /// The leading '#' makes this a SQL Server local temporary table, visible only to the session
    /// that created it. Hyphens in the GUID are replaced with underscores so the name stays a valid
    /// unquoted identifier. The name is fixed per instance, so every call on the same instance
    /// reuses it, which is why each call drops the table before returning.
    /// </summary>
    private readonly string mTemporaryTableName = $"#TMPIDS_{Guid.NewGuid().ToString().Replace("-", "_")}";

    /// <summary>
    /// Null checks run in this order: type resolver, log factory, data store factory. The first
    /// missing argument is the one reported.
    /// </summary>
    public JoinPatientScreeningOverviewDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
        ITypeResolverService typeResolverService)
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        mDataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        mLogger = logFactoryService.Create(Constants.LoggerName);
        // Resolving the schema service under the same data store signature that Get and GetAsync
        // use keeps table metadata and the queried store aligned.
        var schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(Signatures.DataStorePatientAndTests);
        // Tables are looked up by model type. Each factory runs at most once, on the first access
        // to Value.
        mLazyPatientTable = new Lazy<IDatabaseTable>(() => { return schemaInformationService[typeof(Patient)]; });
        mLazyContactTable = new Lazy<IDatabaseTable>(() => { return schemaInformationService[typeof(Contact)]; });
        mLazyPatientContactAssociationTable =
            new Lazy<IDatabaseTable>(() => { return schemaInformationService[typeof(PatientContactAssociation)]; });
        mLazyPatientScreeningInformationTable =
            new Lazy<IDatabaseTable>(() => { return schemaInformationService[typeof(PatientScreeningInformation)]; });
    }

    /// <inheritdoc />
    public IEnumerable<DtoPatientScreeningOverview> Get(Guid[] patientIdChunk)
    {
        // The pattern match rejects both an unknown signature and a store that is not a database
        // store, since a null result also fails the type test.
        if (!(mDataStoreFactoryService.Get(Signatures.DataStorePatientAndTests) is IProvideDatabaseDataStoreService dataStoreService))
        {
            throw new InvalidOperationException($"Undefined data store \"{Signatures.DataStorePatientAndTests}\"");
        }

        if (!dataStoreService.IsStarted)
        {
            throw new InvalidOperationException($"Data store \"{Signatures.DataStorePatientAndTests}\" not started yet.");
        }

        var overallStopWatch = new Stopwatch();
        var performanceWatch = new Stopwatch();
        // Tells the finally block whether a drop is still owed. It stays false until creation
        // succeeds, so a failed CREATE never triggers a DROP of a table that does not exist.
        var tempTableCreated = false;

        try
        {
            overallStopWatch.Start();
            performanceWatch.Start();
            var createCommand = GetCreateTemporaryTableCommand(dataStoreService);
            dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(createCommand);
            tempTableCreated = true;

            performanceWatch.Stop();
            mLogger.Debug($"Tempoary Table Creation took {performanceWatch.ElapsedMilliseconds} ms");
            performanceWatch.Reset();

            performanceWatch.Start();
            var insertPrimary = GetInsertPatientIdsIntoTemporaryTableCommand(dataStoreService, patientIdChunk);
            // ExecuteScalar runs the multi-row insert and its return value is ignored. Duplicate
            // IDs in the chunk make the insert fail on the temporary table's primary key.
            dataStoreService.GetDbCommandExecutionService().ExecuteScalar(insertPrimary);

            performanceWatch.Stop();
            mLogger.Debug($"Inject {patientIdChunk.Length} IDs took {performanceWatch.ElapsedMilliseconds} ms");
            performanceWatch.Reset();

            performanceWatch.Start();
            // The chunk length becomes the TOP limit of the SELECT. For example, 250 IDs give
            // SELECT TOP 250.
            var command = GetLoadPatientDataCommand(dataStoreService, patientIdChunk.Length);
            var entitiesProvider = dataStoreService.GetEntitiesProviderService<DtoPatientScreeningOverview>();
            var patients = entitiesProvider.Get(command);
            performanceWatch.Stop();
            // Restart resets the elapsed time and starts again, so the following log line measures
            // only the drop.
            performanceWatch.Restart();

            // When an exception occurs before this point, the cleanup block drops the table instead.
            var dropCommand = GetDropTemporaryTableCommand(dataStoreService);
            // Clearing the flag before executing the drop means a drop that throws is not
            // attempted a second time by the finally block.
            tempTableCreated = false;
            dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);

            performanceWatch.Stop();
            mLogger.Debug($"Dropping temporary table \"{mTemporaryTableName}\" took {performanceWatch.ElapsedMilliseconds:N0} ms");

            overallStopWatch.Stop();
            mLogger.Info($"Load Patient Data (SQL): Loading chunk with {patientIdChunk.Length} patient IDs took {overallStopWatch.ElapsedMilliseconds:N0} ms");

            return patients;
        }
        catch (Exception ex)
        {
            // Logs and rethrows with the original stack trace. The finally block still drops the
            // table if it was created.
            mLogger.Error(ex, "Failure while loading patients.");

            throw;
        }
        finally
        {
            // Reached on success only when the explicit drop was not reached, because the flag is
            // cleared just before it.
            if (tempTableCreated)
            {
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryTableCommand(dataStoreService));
            }
        }
    }

    /// <inheritdoc />
    public async Task<IEnumerable<DtoPatientScreeningOverview>> GetAsync(Guid[] patientIdChunk, CancellationToken cancellationToken)
    {
        // Same store checks as Get. They run before the try block, so a failure here leaves
        // nothing to clean up.
        if (!(mDataStoreFactoryService.Get(Signatures.DataStorePatientAndTests) is IProvideDatabaseDataStoreService dataStoreService))
        {
            throw new InvalidOperationException($"Undefined data store \"{Signatures.DataStorePatientAndTests}\"");
        }

        if (!dataStoreService.IsStarted)
        {
            throw new InvalidOperationException($"Data store \"{Signatures.DataStorePatientAndTests}\" not started yet.");
        }

        var tempTableCreated = false;
        var overallStopWatch = new Stopwatch();
        var performanceWatch = new Stopwatch();

        try
        {
            overallStopWatch.Start();
            performanceWatch.Start();

            var createCommand = GetCreateTemporaryTableCommand(dataStoreService);
            await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(createCommand, cancellationToken);

            // The stopwatch is still running when read, so the logged value is the time elapsed so
            // far, covering the creation step.
            mLogger.Debug($"Load Patient Data: Created temporary table took {performanceWatch.ElapsedMilliseconds:N0} ms");
            tempTableCreated = true;
            performanceWatch.Restart();

            // fill temporary table with patient IDs
            var insertPrimary = GetInsertPatientIdsIntoTemporaryTableCommand(dataStoreService, patientIdChunk);
            await dataStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertPrimary, cancellationToken);

            mLogger.Debug($"Load Patient Data: Injecting patient IDs took {performanceWatch.ElapsedMilliseconds:N0} ms");

            // Adds a cancellation check between filling the table and running the SELECT, in
            // addition to the token passed to each asynchronous call.
            cancellationToken.ThrowIfCancellationRequested();
            performanceWatch.Restart();
            var command = GetLoadPatientDataCommand(dataStoreService, patientIdChunk.Length);
            var entitiesProvider = dataStoreService.GetEntitiesProviderService<DtoPatientScreeningOverview>();
            // The query runs on the same connection and transaction as the insert, so the
            // session-scoped temporary table is visible to it.
            var patients = await entitiesProvider.GetAsync(command, cancellationToken);

            mLogger.Debug($"Load Patient Data: Rertieving patients overview data took {performanceWatch.ElapsedMilliseconds:N0} ms");

            overallStopWatch.Stop();
            mLogger.Info($"Load Patient Data (SQL): Loading chunk with {patientIdChunk.Length} patient IDs took {overallStopWatch.ElapsedMilliseconds:N0} ms (async)");

            return patients;
        }
        catch (OperationCanceledException ocEx)
        {
            mLogger.Debug(ocEx, "JoinPatientScreeningOverviewDataAccessService canceled");

            throw;
        }
        catch (Exception ex)
        {
            mLogger.Error(ex, "Failure while loading patients async.");

            throw;
        }
        finally
        {
            if (tempTableCreated)
            {
                performanceWatch.Restart();
                var dropCommand = GetDropTemporaryTableCommand(dataStoreService);
                // If the caller's token is already cancelled, the drop runs with
                // CancellationToken.None. Otherwise the cancelled token could abort the cleanup
                // and leave the temporary table in the session.
                var cancelTokenForCleanUpCode = cancellationToken;

                if (cancellationToken.IsCancellationRequested)
                {
                    cancelTokenForCleanUpCode = CancellationToken.None;
                }

                await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancelTokenForCleanUpCode);
                performanceWatch.Stop();

                mLogger.Debug($"Dropping temporary table \"{mTemporaryTableName}\" took {performanceWatch.ElapsedMilliseconds:N0} ms");
            }
        }
    }

    /// <summary>
    /// Builds the overview SELECT with the aliases PAT, CON, PCA and PSI. Physical column names
    /// come from the schema, looked up by logical name, and each result column is aliased to the
    /// matching DtoPatientScreeningOverview property name through nameof.
    /// </summary>
    private IDbCommand GetLoadPatientDataCommand(IProvideDatabaseDataStoreService dataStoreService, int chunkSize)
    {
        const string patientTableId = "PAT";
        const string contactTableId = "CON";
        const string patientContactAssocTableId = "PCA";
        const string screening = "PSI";
        var builder = new StringBuilder();

        // TOP caps the result at the chunk size. Extra rows from multiple matching screening or
        // contact rows for one patient would be cut off at that count.
        builder.Append($"SELECT TOP {chunkSize}");
        builder.Append($" {patientTableId}.{mLazyPatientTable.Value.Columns["Id"].Name} as {nameof(DtoPatientScreeningOverview.PatientId)}");
        builder.Append($",{patientTableId}.{mLazyPatientTable.Value.Columns["PatientRecordNumber"].Name} as {nameof(DtoPatientScreeningOverview.MedicalRecordNumber)}");
        builder.Append($",{patientTableId}.{mLazyPatientTable.Value.Columns["Created"].Name} as {nameof(DtoPatientScreeningOverview.PatientCreated)}");
        builder.Append($",{patientTableId}.{mLazyPatientTable.Value.Columns["Modified"].Name} as {nameof(DtoPatientScreeningOverview.PatientModified)}");
        builder.Append($",{contactTableId}.{mLazyContactTable.Value.Columns["Surname"].Name} as {nameof(DtoPatientScreeningOverview.LastName)}");
        builder.Append($",{contactTableId}.{mLazyContactTable.Value.Columns["Forename1"].Name} as {nameof(DtoPatientScreeningOverview.FirstName)}");
        builder.Append($",{contactTableId}.{mLazyContactTable.Value.Columns["DateOfBirth"].Name} as {nameof(DtoPatientScreeningOverview.DoB)}");
        builder.Append($",{contactTableId}.{mLazyContactTable.Value.Columns["Initial"].Name} as {nameof(DtoPatientScreeningOverview.MiddleInitial)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["IsPatientComplete"].Name} as {nameof(DtoPatientScreeningOverview.IsPatientComplete)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["IsOnWorkingList"].Name} as {nameof(DtoPatientScreeningOverview.IsOnWorkingList)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["WorkListRemovalReason"].Name} as {nameof(DtoPatientScreeningOverview.IsOnWorkingListReason)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["OverallRiskIndicator"].Name} as {nameof(DtoPatientScreeningOverview.OverallRiskIndicator)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["HasComments"].Name} as {nameof(DtoPatientScreeningOverview.HasComments)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["Modified"].Name} as {nameof(DtoPatientScreeningOverview.ScreeningInformationModified)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["LeftEarAbrScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.LeftEarAbrScreeningResult)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["RightEarAbrScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.RightEarAbrScreeningResult)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["LeftEarDpoaeScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.LeftEarDpoaeScreeningResult)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["RightEarDpoaeScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.RightEarDpoaeScreeningResult)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["LeftEarTeoaeScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.LeftEarTeoaeScreeningResult)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["RightEarTeoaeScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.RightEarTeoaeScreeningResult)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["LeftEarAssrScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.LeftEarAssrScreeningResult)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["RightEarAssrScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.RightEarAssrScreeningResult)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["LeftEarAepsScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.LeftEarAepsScreeningResult)}");
        builder.Append($",{screening}.{mLazyPatientScreeningInformationTable.Value.Columns["RightEarAepsScreeningResult"].Name} as {nameof(DtoPatientScreeningOverview.RightEarAepsScreeningResult)}");
        builder.Append($" FROM {mLazyPatientTable.Value.Name} as {patientTableId}");
        // The inner join restricts the patient table to the IDs in the temporary table, whose
        // primary key lets SQL Server seek on them.
        builder.Append($" INNER JOIN {mTemporaryTableName}");
        builder.Append($" ON {mTemporaryTableName}.{nameof(TemporaryIdTable.PatientId)} = {patientTableId}.{mLazyPatientTable.Value.Columns["Id"].Name}");
        // Screening information shares its Id with the patient. A left join keeps patients that
        // have no screening row, and their screening columns come back as NULL.
        builder.Append($" LEFT JOIN {mLazyPatientScreeningInformationTable.Value.Name} as {screening}");
        builder.Append($" ON {screening}.{mLazyPatientScreeningInformationTable.Value.Columns["Id"].Name} = {patientTableId}.{mLazyPatientTable.Value.Columns["Id"].Name}");
        // Left join, so a patient with no matching association still appears, with NULL contact
        // fields.
        builder.Append($" LEFT JOIN {mLazyPatientContactAssociationTable.Value.Name} AS {patientContactAssocTableId}");
        builder.Append($" ON {patientContactAssocTableId}.{mLazyPatientContactAssociationTable.Value.Columns["PatientId"].Name} = {patientTableId}.{mLazyPatientTable.Value.Columns["Id"].Name}");
        // Only the association with ContactRelationType.Patient is joined, which keeps a patient's own name
        // and date of birth. Associations with other relations, such as relatives, are excluded so
        // they cannot multiply rows.
        builder.Append($" AND {patientContactAssocTableId}.{mLazyPatientContactAssociationTable.Value.Columns["RelationToPatient"].Name} = {(int)ContactRelationType.Patient}");
        // The contact is reached only through the association's ContactId, so contact data depends
        // on a patient-relation association existing.
        builder.Append($" LEFT JOIN {mLazyContactTable.Value.Name} AS {contactTableId}");
        builder.Append($" ON {contactTableId}.{mLazyContactTable.Value.Columns["Id"].Name} = {patientContactAssocTableId}.{mLazyPatientContactAssociationTable.Value.Columns["ContactId"].Name}");

        var commandText = builder.ToString();
        var command = dataStoreService.GetDbCommandCreationService().Create(commandText);
        command.Connection = dataStoreService.GetDbConnection();
        // Binding to the store's current connection and transaction keeps this command in the
        // session that owns the temporary table.
        command.Transaction = dataStoreService.GetDbTransaction();

        return command;
    }

    /// <summary>
    /// Emits two statements in one batch: CREATE TABLE with a single non-null uniqueidentifier
    /// PatientId column, then a primary key named PK_ followed by the temporary table name. The key
    /// both speeds up the join and rejects duplicate IDs.
    /// </summary>
    private IDbCommand GetCreateTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var textBuilder = new StringBuilder();

        textBuilder.Append($"CREATE TABLE {mTemporaryTableName} (");
        textBuilder.Append($" [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL);");
        textBuilder.Append($" ALTER TABLE {mTemporaryTableName} ADD CONSTRAINT [PK_{mTemporaryTableName}] PRIMARY KEY ([{nameof(TemporaryIdTable.PatientId)}] ASC);");

        var createCommandText = textBuilder.ToString();
        var command = dataStoreService.GetDbCommandCreationService().Create(createCommandText);
        command.Connection = dataStoreService.GetDbConnection();
        command.Transaction = dataStoreService.GetDbTransaction();

        return command;
    }

    /// <summary>
    /// Drops the per-instance temporary table on the same connection and transaction. It must run
    /// in the session that created it, because a local temporary table is not visible from other
    /// sessions.
    /// </summary>
    private IDbCommand GetDropTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var textBuilder = new StringBuilder();

        textBuilder.Append($"DROP TABLE {mTemporaryTableName};");

        var createCommandText = textBuilder.ToString();
        var command = dataStoreService.GetDbCommandCreationService().Create(createCommandText);
        command.Connection = dataStoreService.GetDbConnection();
        command.Transaction = dataStoreService.GetDbTransaction();

        return command;
    }

    private IDbCommand GetInsertPatientIdsIntoTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService, Guid[] patientIds)
    {
        var insertCommandTextBuilder = new StringBuilder();

        insertCommandTextBuilder.Append($"INSERT INTO {mTemporaryTableName} ({nameof(TemporaryIdTable.PatientId)})");

        var parameters = new List<IDbDataParameter>();
        var index = 0;
        // Starts as a single space and becomes UNION ALL after the first ID, so the separator
        // appears only between SELECTs.
        var unionSelectSql = " ";
        foreach (var patientId in patientIds)
        {
            // The post-increment gives names @PatientId0, @PatientId1 and so on, matching the
            // order of the array.
            var parameterName = $"@{nameof(TemporaryIdTable.PatientId)}{index++}";
            var valueParameter = dataStoreService.GetDbCommandParameterService()
                .Create(parameterName, patientId, false, DatabaseColumnType.Guid, null, ParameterDirection.Input);
            parameters.Add(valueParameter);

            insertCommandTextBuilder.Append($"{unionSelectSql} SELECT {parameterName}");
            unionSelectSql = " UNION ALL ";
        }

        var commandText = insertCommandTextBuilder.ToString();
        var command = dataStoreService.GetDbCommandCreationService().Create(commandText);

        // Parameters are attached only when the created command exposes a Parameters collection.
        if (command.Parameters != null)
        {
            foreach (var p in parameters)
            {
                command.Parameters.Add(p);
            }
        }

        command.Connection = dataStoreService.GetDbConnection();
        command.Transaction = dataStoreService.GetDbTransaction();

        return command;
    }

    private static class TemporaryIdTable
    {
        public static Guid? PatientId { get; set; }
    }
}
