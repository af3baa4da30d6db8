/*
 * Loads audit-trail entity field rows for a set of data-entry ids by staging the ids in a T-SQL
 * temporary table and joining it against the field table. Each load gets a started database store
 * and runs Initialize once to resolve the field table schema. It then creates the temporary table,
 * inserts the distinct ids in chunks of 50, runs the join, materializes the rows and drops the
 * table. Every command built here uses the one temporary table name fixed per service instance.
 * The async variant drops the table in a finally block once creation has succeeded; the sync
 * variant drops it at the end of the success path or through TryDropTemporaryIdTable in its catch.
 */
using System.Data;
using System.Diagnostics;
using System.Text;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.AuditTrailManagement;

/// <summary>
/// Implements <see cref="ILoadAuditTrailEntityFieldListDataAccessService"/> to retrieve a list of <see cref="AuditTrailEntityField"/> instances from a persistent data store.
/// </summary>
internal class AuditTrailEntityFieldListDataAccessLoadService : ILoadAuditTrailEntityFieldListDataAccessService
{
  #region Fields

  private readonly ILogger _logger;
  private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
  private readonly IProvideSchemaInformationService _schemaInformationService;
  /// <summary>
  /// Guards the one-time schema lookup in Initialize.
  /// </summary>
  private readonly object _initializationLocker = new();
  /// <summary>
  /// Stays unset until Initialize runs; GetAuditTrailEntityFieldLoadCommand throws
  /// InvalidOperationException if it is still null.
  /// </summary>
  private PATH.Database.Contracts.Model.Schema.Column.IDatabaseTable _auditTrailEntityFieldTable = null!;
  /// <summary>
  /// Read both before and inside the lock in Initialize, so the schema is resolved at most once per
  /// instance.
  /// </summary>
  private bool _isInitialized;

  /// <summary>
  /// In T-SQL a leading '#' makes a local temporary table. Hyphens are replaced so the GUID forms a
  /// valid identifier. The name is set once per instance and reused by the create, insert, select
  /// and drop commands.
  /// </summary>
  private readonly string _temporaryTableName = $"#TMPIDS_{Guid.NewGuid().ToString().Replace("-", "_")}";

  #endregion

  #region Initialization

  public AuditTrailEntityFieldListDataAccessLoadService(
    ILogFactoryService logFactoryService,
    IProvideDataStoreFactoryService dataStoreFactoryService,
    ITypeResolverService typeResolverService)
  {

    if (typeResolverService == null) {
      throw new ArgumentNullException(nameof(typeResolverService));
    }

    if (logFactoryService == null) {
      throw new ArgumentNullException(nameof(logFactoryService));
    }

    _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
    // Resolved under the same DataStoreAuditTrail key that the load methods pass to GetStarted, so
    // schema and commands refer to one store; typeResolverService itself is not kept.
    _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);
    _logger = logFactoryService.Create(Constants.LoggerName);
  }

  #endregion

  #region Methods

  public IEnumerable<AuditTrailEntityField> LoadAuditTrailEntityFieldsByDataEntryIds(IEnumerable<Guid> auditTrailDataEntryIds)
  {
    if (auditTrailDataEntryIds == null) {
      throw new ArgumentNullException(nameof(auditTrailDataEntryIds));
    }

    // For input {a, b, a} this yields [a, b], so only two rows are inserted; the array also gives
    // Length for the log and a fixed order for Skip/Take.
    var idList = auditTrailDataEntryIds.Distinct().ToArray();

    var databaseStoreService = _dataStoreFactoryService
      .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

    IEnumerable<AuditTrailEntityField> fields;

    try {
      // Must run before GetAuditTrailEntityFieldLoadCommand, which needs the resolved field table.
      Initialize();

      var stopwatch = new Stopwatch();

      stopwatch.Start();
      stopwatch.Start();
      databaseStoreService
        .GetDbCommandExecutionService()
        .ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
      stopwatch.Stop();
      _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
      stopwatch.Reset();
      stopwatch.Start();

      var chunkSize = 50;

      var isDataAvailable = true;

      var processedIds = 0;

      while (isDataAvailable) {

        // With 120 ids the chunks are 50, 50 and 20; the fourth pass gets Skip(120), which is
        // empty and ends the loop. With no ids the table is still created, nothing is inserted and
        // the join returns no rows.
        var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

        if (!chunkIds.Any()) {
          isDataAvailable = false;
        } else {

          var dbCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
          // Each chunk is its own command, so parameter names restart at @Id0; the scalar result
          // is ignored.
          databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(dbCommand);

          processedIds += chunkIds.Count;
        }
      }

      stopwatch.Stop();
      _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
      stopwatch.Reset();
      stopwatch.Start();

      var loadCommand = GetAuditTrailEntityFieldLoadCommand(databaseStoreService);
      var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<AuditTrailEntityField>();
      // The rows are copied into a collection before the drop, so Count and the returned value no
      // longer depend on the temporary table.
      fields = [.. entitiesProviderService.Get(loadCommand)];
      stopwatch.Stop();
      _logger.Debug($"Loading {fields.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

      stopwatch.Restart();
      // Reached only on success; if any earlier step throws, the catch below drops the
      // temporary table.
      var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
      databaseStoreService
        .GetDbCommandExecutionService()
        .ExecuteNonQuery(dropCommand);
      stopwatch.Stop();
      _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
    }
    catch (Exception exc) {
      _logger.Error(exc, "Failure while loading AuditTrailEntityFields.");
      // This helper logs and swallows its own errors, so the rethrow below passes on the original
      // exception.
      TryDropTemporaryIdTable(databaseStoreService);
      throw;
    }

    return fields;
  }

  public async Task<IEnumerable<AuditTrailEntityField>> LoadAuditTrailEntityFieldsByDataEntryIdsAsync(IEnumerable<Guid> auditTrailDataEntryIds, CancellationToken cancellationToken)
  {
    if (auditTrailDataEntryIds == null) {
      throw new ArgumentNullException(nameof(auditTrailDataEntryIds));
    }

    var idList = auditTrailDataEntryIds.Distinct().ToArray();

    var databaseStoreService = _dataStoreFactoryService
      .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

    // Set only after CREATE completes, so the finally block does not try to drop a table that was
    // never made.
    var tempTableCreated = false;

    var stopwatch = new Stopwatch();

    // Every path that leaves the try without assigning fields throws, so the null is never
    // returned.
    IEnumerable<AuditTrailEntityField> fields = null!;

    try {
      Initialize();

      stopwatch.Start();
      stopwatch.Start();

      await databaseStoreService
        .GetDbCommandExecutionService()
        .ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

      stopwatch.Stop();

      _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

      tempTableCreated = true;

      stopwatch.Reset();
      stopwatch.Start();

      var chunkSize = 50;

      var isDataAvailable = true;

      var processedIds = 0;

      while (isDataAvailable) {

        var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

        if (!chunkIds.Any()) {
          isDataAvailable = false;
        } else {

          var dbCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);

          await databaseStoreService
            .GetDbCommandExecutionService()
            .ExecuteScalarAsync(dbCommand, cancellationToken);

          processedIds += chunkIds.Count;
        }
      }

      stopwatch.Stop();
      _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
      stopwatch.Reset();
      stopwatch.Start();

      var loadCommand = GetAuditTrailEntityFieldLoadCommand(databaseStoreService);

      var entitiesProviderService = databaseStoreService.GetEntitiesProviderService<AuditTrailEntityField>();
      fields = [.. await entitiesProviderService.GetAsync(loadCommand, cancellationToken)];

      stopwatch.Stop();
      _logger.Debug($"Loading {fields.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

    }
    catch (OperationCanceledException exc) {
      _logger.Debug(exc, "LoadAuditTrailEntityFieldsByDataEntryIdsAsync canceled");
      throw;
    }
    catch (Exception exc) {
      _logger.Error(exc, "Failure while loading AuditTrailEntityFields async.");
      throw;
    } finally {
      // An exception thrown by the drop here replaces any exception already leaving the try block.
      if (tempTableCreated) {
        stopwatch.Restart();

        // Ensure that the drop action is not aborted, if the calling context is
        // cancelled
        if (cancellationToken.IsCancellationRequested) {
          cancellationToken = CancellationToken.None;
        }

        var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
        await databaseStoreService
          .GetDbCommandExecutionService()
          .ExecuteNonQueryAsync(dropCommand, cancellationToken);

        stopwatch.Stop();
        _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
      }
    }

    return fields;
  }

  /// <summary>
  /// For example it yields "SELECT FIELD.col1, ... FROM #TMPIDS_x as TMPIDS INNER JOIN [table] as
  /// FIELD ON TMPIDS.Id = FIELD.&lt;DataEntryId column&gt;", so only fields whose data-entry id was
  /// staged come back.
  /// </summary>
  private IDbCommand GetAuditTrailEntityFieldLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
  {
    if (_auditTrailEntityFieldTable == null) {
      throw new InvalidOperationException($"{nameof(_auditTrailEntityFieldTable)} is undefined");
    }

    var fieldTableAlias = "FIELD";
    var idTableAlias = "TMPIDS";
    var columnNames = databaseStoreService.GetDataManipulationService<AuditTrailEntityField>()
      .UseAllColumns()
      .GetColumnNames(fieldTableAlias);

    var commandTextBuilder = new StringBuilder();
    commandTextBuilder.Append("SELECT ");
    commandTextBuilder.Append($" {columnNames}");
    commandTextBuilder.Append($" FROM {_temporaryTableName} as {idTableAlias}");
    commandTextBuilder.Append($" INNER JOIN [{_auditTrailEntityFieldTable.Name}] as {fieldTableAlias}");
    // The join column is looked up by property name in the schema, so the database column name may
    // differ from DataEntryId.
    commandTextBuilder.Append($" ON {idTableAlias}.{nameof(TemporaryIdTable.Id)} = {fieldTableAlias}.{_auditTrailEntityFieldTable.Columns[nameof(AuditTrailEntityField.DataEntryId)].Name}");

    var commandText = commandTextBuilder.ToString();

    var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);

    databaseStoreService.AssignTransactionOrConnection(dbCommand);

    return dbCommand;
  }

  private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
  {
    var commandTextBuilder = new StringBuilder();
    commandTextBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
    commandTextBuilder.Append(" [Id] uniqueIdentifier NOT NULL);");
    // The primary key rejects duplicate ids, so the ids are made distinct before they are
    // inserted.
    commandTextBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");

    var commandText = commandTextBuilder.ToString();

    var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);

    dataStoreService.AssignTransactionOrConnection(dbCommand);

    return dbCommand;
  }

  /// <summary>
  /// Used only on the sync failure path; a drop error is logged and not rethrown.
  /// </summary>
  private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService dataStoreService)
  {
    try {
      dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryIdTableCommand(dataStoreService));
    }
    catch (Exception dropException) {
      _logger.Error(dropException, $"Dropping temporary table \"{_temporaryTableName}\" failed.");
    }
  }

  private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
  {
    var commandTextBuilder = new StringBuilder();
    commandTextBuilder.Append($"DROP TABLE {_temporaryTableName};");

    var commandText = commandTextBuilder.ToString();

    var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);

    dataStoreService.AssignTransactionOrConnection(dbCommand);

    return dbCommand;
  }

  private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
  {
    var commandTextBuilder = new StringBuilder();
    commandTextBuilder.Append($"INSERT INTO {this._temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");

    List<IDbDataParameter?> parameters = [];

    var idx = 0;
    // Starts as a space so that only the second and later SELECTs are prefixed with UNION ALL.
    var unionString = " ";
    foreach (var id in ids) {
      var parameterName = $"@{nameof(TemporaryIdTable.Id)}{idx++}";
      var parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id, false, DatabaseColumnType.Guid, null, ParameterDirection.Input);
      parameters.Add(parameter);

      commandTextBuilder.Append($"{unionString} SELECT {parameterName}");
      unionString = " UNION ALL ";
    }

    var commandText = commandTextBuilder.ToString();

    var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);

    foreach (var p in parameters) {
      dbCommand.Parameters?.Add(p);
    }

    dataStoreService.AssignTransactionOrConnection(dbCommand);

    return dbCommand;
  }

  private void Initialize()
  {
    // The check outside the lock skips locking after the first call; the check inside stops a
    // second thread that waited on the lock from resolving again.
    if (_isInitialized) {
      return;
    }

    lock (_initializationLocker) {
      if (_isInitialized) {
        return;
      }

      _auditTrailEntityFieldTable = _schemaInformationService[typeof(AuditTrailEntityField)];
      _isInitialized = true;
    }
  }

  #endregion

  #region Nested Types

  /// <summary>
  /// Only nameof(TemporaryIdTable.Id) is used, to supply the "Id" column name in the SQL text; the
  /// property's value is never read here.
  /// </summary>
  private static class TemporaryIdTable
  {
    #region Properties

    public static Guid? Id { get; set; }

    #endregion
  }

  #endregion
}
