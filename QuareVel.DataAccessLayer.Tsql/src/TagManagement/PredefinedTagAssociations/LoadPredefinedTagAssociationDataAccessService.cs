/*
 * Loads associations for a set of reference ids by staging the ids in a SQL Server local temporary
 * table and joining it to the association table. Each call de-duplicates the ids and resolves the
 * association table schema once per instance through Initialize. It then creates the temporary
 * table with a primary key and inserts the ids in batches of 50 parameters. The join runs through
 * the entity provider and its result is fully read into a list before the table is dropped. On any
 * failure inside the try block, the error is logged, a drop is attempted and the original
 * exception is rethrown. The temporary table name is fixed per instance and reused by every call,
 * so each call's drop must run before the next call creates it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Model;
using Constants = QuareVel.DataAccessLayer.Tsql.Constants;

namespace QuareVel.DataAccessLayer.Tsql.TagManagement.PredefinedTagAssociations;

/// <summary>
/// <para>
/// A data access service that loads associations between predefined tags and reference ids into
/// <see cref="PredefinedTagAssociation"/> instances.
/// </para>
/// </summary>
internal class LoadPredefinedTagAssociationDataAccessService : ILoadPredefinedTagAssociationDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideSchemaInformationService _schemaInformationService;
    /// <summary>
    /// The leading '#' makes this a session-local temporary table. The GUID's hyphens become
    /// underscores because the name is spliced into SQL unquoted; the name is generated once per
    /// service instance.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMPPTCA_{Guid.NewGuid().ToString().Replace("-", "_")}";
    /// <summary>
    /// Set only inside Initialize, after _predefinedTagAssociationTable has been assigned, so a
    /// true value means the schema is available.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Null until Initialize runs; GetLoadPredefinedTagAssociationsByIdCommand throws
    /// InvalidOperationException if it is still null.
    /// </summary>
    private IDatabaseTable? _predefinedTagAssociationTable;
    /// <summary>
    /// Guards the one-time schema lookup in Initialize against concurrent callers.
    /// </summary>
    private readonly object _initializationLocker = new();

    /// <summary>
    /// <para>Initializes a new instance of the <see cref="LoadPredefinedTagAssociationDataAccessService"/> class.</para>
    /// </summary>
    /// <param name="logFactoryService">
    /// <para>A service that provides logging capabilities.</para>
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// <para>A service that provides data store instances.</para>
    /// </param>
    /// <param name="typeResolverService">
    /// <para>A service that resolves a type by actual type instance, symbolic name or resolution hint.</para>
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="logFactoryService"/> is <see langword="null"/>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="dataStoreFactoryService"/> is <see langword="null"/>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="typeResolverService"/> is <see langword="null"/>.</para>
    /// </exception>
    public LoadPredefinedTagAssociationDataAccessService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ITypeResolverService typeResolverService)
    {
        // The type resolver is used only here, to fetch the schema information service registered
        // for the patient-and-tests store; it is not kept.
        if (typeResolverService is null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region Implementation of ILoadPredefinedTagAssociationDataAccessService

    /// <inheritdoc />
    public IEnumerable<PredefinedTagAssociation> LoadByReferenceId(IEnumerable<Guid> referenceIds)
    {
        if (referenceIds is null)
        {
            throw new ArgumentNullException(nameof(referenceIds));
        }

        // The input is enumerated once here, and repeated ids are dropped before anything is sent
        // to the database. For example, {A, B, A} becomes {A, B}.
        var referenceIdList = referenceIds.Distinct().ToArray();

        // The check runs after de-duplication, so only an empty input fails here. The exception
        // names referenceIdList rather than the parameter.
        if (!referenceIdList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(referenceIdList));
        }

        // Obtained before the try block, so a failure here is not logged and no drop is attempted,
        // since no table exists yet.
        var dataStoreService =
            _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<PredefinedTagAssociation> predefinedTagAssociations;

        try
        {
            Initialize();

            // The create, inserts, select and drop all run through this one store, because a local
            // temporary table is visible only to the connection session that created it.
            dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(dataStoreService));

            // Each batch becomes one INSERT with up to 50 parameters. For 120 ids the loop inserts
            // 50, 50 and 20, then a fourth pass finds no ids and ends the loop.
            int chunkSize = 50;
            bool isDataAvailable = true;
            int processedIds = 0;

            while (isDataAvailable)
            {
                var chunkIds = referenceIdList.Skip(processedIds).Take(chunkSize).ToList();

                if (!chunkIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(dataStoreService, chunkIds);

                // The INSERT is run through ExecuteScalar, and its result is discarded.
                dataStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);

                processedIds += chunkIds.Count;
            }

            var dbCommand = GetLoadPredefinedTagAssociationsByIdCommand(dataStoreService);
            var loadedPredefinedTags = dataStoreService.GetEntitiesProviderService<PredefinedTagAssociation>();
            // ToList fully reads the result before the temporary table is dropped below, so
            // nothing is read from the table after it is gone.
            predefinedTagAssociations = loadedPredefinedTags.Get(dbCommand).ToList();

            // The temporary table is dropped here on success; if an earlier step throws, the catch
            // block drops it.
            var deleteTemporaryTableCommand = GetDropTemporaryIdTableCommand(dataStoreService);
            dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(deleteTemporaryTableCommand);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while loading predefined comment associations by reference ids.");
            // The drop attempt swallows its own failure, so the exception rethrown below is always
            // the original one.
            TryDropTemporaryIdTable(dataStoreService);
            throw;
        }

        return predefinedTagAssociations;
    }

    /// <inheritdoc />
    public async Task<IEnumerable<PredefinedTagAssociation>> LoadByReferenceIdAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken)
    {
        if (referenceIds is null)
        {
            throw new ArgumentNullException(nameof(referenceIds));
        }

        var referenceIdList = referenceIds.Distinct().ToArray();

        if (!referenceIdList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(referenceIdList));
        }

        var databaseStoreService =
            _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<PredefinedTagAssociation> predefinedTagAssociations;

        try
        {
            // Runs inside the try, so a failing schema lookup is logged and followed by the drop
            // attempt like any other failure.
            Initialize();

            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

            int chunkSize = 50;
            bool isDataAvailable = true;
            int processedIds = 0;

            while (isDataAvailable)
            {
                var chunkIds = referenceIdList.Skip(processedIds).Take(chunkSize).ToList();

                if (!chunkIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);

                // Same batching as the synchronous method: up to 50 ids per UNION ALL insert, with
                // the scalar result ignored.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);

                processedIds += chunkIds.Count;
            }

            var dbCommand = GetLoadPredefinedTagAssociationsByIdCommand(databaseStoreService);
            var loadedPredefinedTags = databaseStoreService.GetEntitiesProviderService<PredefinedTagAssociation>();
            // The awaited result is copied into a list before the temporary table is dropped.
            predefinedTagAssociations = (await loadedPredefinedTags.GetAsync(dbCommand, cancellationToken)).ToList();

            var deleteTemporaryTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteTemporaryTableCommand, cancellationToken);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while loading predefined comment associations by reference ids.");
            // The cleanup drop runs synchronously even on this asynchronous path, and any error it
            // raises is only logged.
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return predefinedTagAssociations;
    }

    #endregion

    /// <summary>
    /// Builds "SELECT &lt;all mapped columns prefixed PTA.&gt; FROM #tmp as TMPIDS INNER JOIN
    /// [table] AS PTA ON TMPIDS.ReferenceId = PTA.&lt;column mapped to TagEntityReferenceId&gt;".
    /// Because the join is inner, reference ids with no associations contribute no rows. Initialize
    /// must have run first.
    /// </summary>
    private IDbCommand GetLoadPredefinedTagAssociationsByIdCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
        if (databaseStoreService is null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (_predefinedTagAssociationTable is null)
        {
            throw new InvalidOperationException($"Schema for entity {typeof(PredefinedTagAssociation)} is undefined.");
        }

        var confirmationTable = _predefinedTagAssociationTable.Name;
        var confirmationTableAlias = "PTA";
        var temporaryTableAlias = "TMPIDS";
        var columnNames = databaseStoreService.GetDataManipulationService<PredefinedTagAssociation>().UseAllColumns().GetColumnNames(confirmationTableAlias);

        var sqlQueryBuilder = new StringBuilder();
        sqlQueryBuilder.Append($"SELECT ");
        sqlQueryBuilder.Append($" {columnNames}");
        sqlQueryBuilder.Append($" FROM {_temporaryTableName} as {temporaryTableAlias}");
        sqlQueryBuilder.Append($" INNER JOIN [{confirmationTable}] AS {confirmationTableAlias}");
        // The join column on the association side comes from the schema mapping of
        // TagEntityReferenceId. The temporary side uses the literal name ReferenceId taken from
        // the nested class.
        sqlQueryBuilder.Append($" ON {temporaryTableAlias}.{nameof(TemporaryIdTable.ReferenceId)} = {confirmationTableAlias}.{_predefinedTagAssociationTable.Columns[nameof(PredefinedTagAssociation.TagEntityReferenceId)].Name}");

        string sqlText = sqlQueryBuilder.ToString();
        IDbCommand selectCommand = databaseStoreService.GetDbCommandCreationService().Create(sqlText);

        // The command gets the store's current connection or transaction, so it runs in the same
        // session as the temporary table.
        databaseStoreService.AssignTransactionOrConnection(selectCommand);

        return selectCommand;
    }

    /// <summary>
    /// Sends two statements in one batch: a CREATE TABLE with a single non-null uniqueidentifier
    /// column, then an ALTER TABLE that adds the primary key on it.
    /// </summary>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var sqlQueryBuilder = new StringBuilder();
        sqlQueryBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
        // The primary key on ReferenceId would reject an id passed twice, so the ids are made
        // distinct first.
        sqlQueryBuilder.Append($" [{nameof(TemporaryIdTable.ReferenceId)}] uniqueIdentifier NOT NULL);");
        // The constraint name takes a fresh GUID in "N" format (32 hex digits, no hyphens) on
        // every call, in addition to the per-instance table name.
        sqlQueryBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.ReferenceId)} ASC)");

        string sqlText = sqlQueryBuilder.ToString();
        var createCommand = dataStoreService.GetDbCommandCreationService().Create(sqlText);

        dataStoreService.AssignTransactionOrConnection(createCommand);

        return createCommand;
    }

    /// <summary>
    /// Best-effort cleanup used only from the catch blocks. A failed drop, for example because the
    /// table was never created, is logged and not rethrown.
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
    /// The drop command is bound to the store's connection and current transaction, so it reaches
    /// the same session that created the table.
    /// </summary>
    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var sqlQueryBuilder = new StringBuilder();
        sqlQueryBuilder.Append($"DROP TABLE {_temporaryTableName};");

        string sqlText = sqlQueryBuilder.ToString();
        var deleteCommand = dataStoreService.GetDbCommandCreationService().Create(sqlText);

        deleteCommand.Connection = dataStoreService.GetDbConnection();
        deleteCommand.Transaction = dataStoreService.GetDbTransaction();

        return deleteCommand;
    }

    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> referenceIds)
    {
        var sqlQueryBuilder = new StringBuilder();
        sqlQueryBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.ReferenceId)}])");
        var parameters = new List<IDbDataParameter>();

        int parameterIndex = 0;
        // The first SELECT follows only spaces; every later one is preceded by UNION ALL, so the
        // rows combine into a single insert.
        var union = " ";
        foreach (Guid referenceId in referenceIds)
        {
            // The index restarts at 0 for each batch, so parameter names repeat across batches but
            // are unique within one command.
            var parameterName = $"@{nameof(TemporaryIdTable.ReferenceId)}{parameterIndex++}";
            var dbDataParameter = dataStoreService.GetDbCommandParameterService().Create(
                parameterName,
                referenceId,
                false,
                DatabaseColumnType.UniqueIdentifier,
                null,
                ParameterDirection.Input);
            parameters.Add(dbDataParameter);

            sqlQueryBuilder.Append($"{union} SELECT {parameterName}");
            union = " UNION ALL ";
        }

        string sqlText = sqlQueryBuilder.ToString();
        var insertCommand = dataStoreService.GetDbCommandCreationService().Create(sqlText);

        foreach (var parameter in parameters)
        {
            insertCommand.Parameters?.Add(parameter);
        }

        // Bound explicitly to the store's connection and transaction, so the insert reaches the
        // session that owns the temporary table.
        insertCommand.Connection = dataStoreService.GetDbConnection();
        insertCommand.Transaction = dataStoreService.GetDbTransaction();

        return insertCommand;
    }

    /// <summary>
    /// Double-checked locking: the unlocked check skips the lock once the schema is loaded, and the
    /// locked check stops a second thread from repeating the lookup. If the lookup throws,
    /// _isInitialized stays false and the next call tries again.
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

            _predefinedTagAssociationTable = _schemaInformationService[typeof(PredefinedTagAssociation)];

            _isInitialized = true;
        }
    }

    /// <summary>
    /// Used only through nameof, so the temporary column name "ReferenceId" is defined in one
    /// place; the property itself is never read or written.
    /// </summary>
    private static class TemporaryIdTable
    {
        public static Guid? ReferenceId { get; set; }
    }
}
