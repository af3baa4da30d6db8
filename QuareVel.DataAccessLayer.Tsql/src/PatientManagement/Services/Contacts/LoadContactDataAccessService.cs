using System.Data;
using System.Diagnostics;
using System.Text;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.Contacts;

/// <summary>
/// This class allows loading contact information from a MS SQL database which has been created using TSQL scripts.
/// </summary>
internal class LoadContactDataAccessService : ILoadContactDataAccessService
{
    #region Fields

    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// The name starts with a single hash, so SQL Server makes it a local temporary table visible
    /// only to the session that created it. The GUID suffix, with dashes swapped for underscores to
    /// keep a valid identifier, keeps names from clashing. The name is fixed per instance, so two
    /// loads running at once on the same instance and session would target the same table.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMPCOLOID_{Guid.NewGuid().ToString().Replace("-", "_")}";

    #endregion

    #region Constructors

    /// <summary>
    /// Instantiates a new object of the type <see cref="LoadContactDataAccessService"/>.
    /// </summary>
    /// <param name="logFactoryService">An instance of the type <see cref="ILogFactoryService"/> used for creating logger objects.</param>
    /// <param name="dataStoreFactoryService">An instance of the type <see cref="IProvideDataStoreFactoryService"/> used for creating <see cref="IProvideDataStoreService"/> instances.</param>
    public LoadContactDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));;
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods

    /// <summary>
    /// The method loads the <see cref="Contact"/> with the provided ID values.
    /// </summary>
    /// <param name="ids">A <see cref="IEnumerable{T}"/> whose type parameter <typeparamref name="T"/> is typed to <see cref="Guid"/>. The ID values of the <see cref="Contact"/> shall be loaded.</param>
    /// <returns>The method returns the loaded <see cref="Contact"/> items.</returns>
    public IEnumerable<Contact> LoadByIds(IEnumerable<Guid> ids)
    {
        if (ids == null)
            throw new ArgumentNullException(nameof(ids));

        // The IDs are copied once so the chunking loop can skip through a stable array instead of
        // enumerating the caller's sequence again on each pass.
        var enumeratedIds = ids.Distinct().ToArray();

        // ReSharper disable once PossibleMultipleEnumeration
        if (!enumeratedIds.Any())
            throw new ArgumentOutOfRangeException(nameof(ids));

        // The table, the inserts, the select and the drop must all run on the same connection or
        // transaction, because a local temporary table is not visible from any other session.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<Contact> contacts;

        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            stopwatch.Start();

            // create temporary ID table in database
            var createTableCommand = GetCreateTemporaryIdTableCommand(databaseStoreService);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(createTableCommand);

            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();

            // IDs are inserted 50 at a time, one parameter each, to stay well below the SQL Server
            // limit of 2100 parameters per command. For example, 120 IDs give chunks of 50, 50 and
            // 20, and the fourth pass finds an empty chunk and ends the loop.
            var idChunkSize = 50;
            var isDataAvailable = true;
            var processedIdsCount = 0;

            while (isDataAvailable)
            {
                // Skip with a growing offset starts again from the array head each pass, so the
                // cost grows roughly with the square of the number of chunks.
                var idChunk = enumeratedIds.Skip(processedIdsCount).Take(idChunkSize).ToList();
                if (!idChunk.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var idInsertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, idChunk);
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(idInsertCommand);

                // The offset moves by the real chunk size, so a short last chunk still ends the
                // loop on the following pass.
                processedIdsCount += idChunk.Count;
            }

            stopwatch.Stop();
            _logger.Debug($"Insert of {enumeratedIds.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();

            var selectCommand = GetContactLoadCommand(databaseStoreService);
            var entityMapperService = databaseStoreService.GetEntitiesProviderService<Contact>();
            // ReSharper disable once PossibleMultipleEnumeration
            contacts = entityMapperService.Get(selectCommand).ToList();

            stopwatch.Stop();
            _logger.Debug($"Loading {contacts.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
            // Restart here is needed because the next timing follows without a separate Reset.
            stopwatch.Restart();

            // If a step throws, the catch below drops the table.
            var dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTableCommand);

            stopwatch.Stop();
            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception exception)
        {
            // The error is logged and rethrown with its original stack trace, so callers still see
            // the database failure.
            _logger.Error(exception, "Failure while loading contacts.");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        // Only IDs that match a contact row are returned. Unknown IDs give no entry, and the
        // result order follows the join, not the input order.
        return contacts;
    }

    /// <summary>
    /// The method asynchronously loads the <see cref="Contact"/> with the provided ID values.
    /// <para>This method is the asynchronous variant of the <see cref="LoadByIds"/> method.</para>
    /// </summary>
    /// <param name="ids">A <see cref="IEnumerable{T}"/> whose type parameter <typeparamref name="T"/> is typed to <see cref="Guid"/>. The ID values of the <see cref="Contact"/> shall be loaded.</param>
    /// <param name="cancellationToken">An instance of the type <see cref="CancellationToken"/> used for cancelling the task.</param>
    /// <returns>An instance of the type <see cref="Task"/> suitable for awaiting the asynchronous operation. After the task is completed, the method will return the loaded <see cref="Contact"/> items.</returns>
    public async Task<IEnumerable<Contact>> LoadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken)
    {
        if (ids == null)
            throw new ArgumentNullException(nameof(ids));

        var idList = ids.Distinct().ToArray();

        // ReSharper disable once PossibleMultipleEnumeration
        if (!idList.Any())
            throw new ArgumentOutOfRangeException(nameof(ids));

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<Contact> contacts;

        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            stopwatch.Start();

            // create temporary ID table in database
            var createTableCommand = GetCreateTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(createTableCommand, cancellationToken);

            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();

            // The chunk size matches the synchronous variant, 50 IDs per insert command, which
            // keeps each command well below the SQL Server parameter limit.
            var idChunkSize = 50;
            var isDataAvailable = true;
            var processedIdsCount = 0;

            while (isDataAvailable)
            {
                var idChunk = idList.Skip(processedIdsCount).Take(idChunkSize).ToList();
                if (!idChunk.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var idInsertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, idChunk);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(idInsertCommand, cancellationToken);

                processedIdsCount += idChunk.Count;
            }

            stopwatch.Stop();
            _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();

            var selectCommand = GetContactLoadCommand(databaseStoreService);
            var entityMapperService = databaseStoreService.GetEntitiesProviderService<Contact>();
            // The rows are materialized before the drop that follows, for the same reason as in
            // the synchronous variant.
            contacts = (await entityMapperService.GetAsync(selectCommand, cancellationToken)).ToList();

            stopwatch.Stop();
            _logger.Debug($"Loading {contacts.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Restart();

            var dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            // If the token is cancelled before this point, the catch below drops the temporary
            // table.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTableCommand, cancellationToken);

            stopwatch.Stop();
            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading contacts (async).");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return contacts;
    }

    /// <summary>
    /// The method gets the command for loading contact data.
    /// </summary>
    /// <param name="databaseStoreService">An instance of the type <see cref="IProvideDatabaseDataStoreService"/> that will be used for creating the command.</param>
    /// <returns>The method returns an instance of the type <see cref="IDbCommand"/> that can be used for loading person contact data.</returns>
    private IDbCommand GetContactLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
        var tableAlias = "CON";
        var columnsString = databaseStoreService.GetDataManipulationService<Contact>().UseAllColumns().GetColumnNames(tableAlias);

        StringBuilder sqlBuilder = new StringBuilder();
        sqlBuilder.Append("SELECT ");
        sqlBuilder.Append(" " + columnsString);
        // The temporary table drives the join, so each requested ID that matches a contact yields
        // one row. An ID passed twice is inserted only once, because the IDs are made distinct
        // before they are inserted.
        sqlBuilder.Append(" FROM " + _temporaryTableName + " as TMPIDS");
        sqlBuilder.Append(" INNER JOIN [" + nameof(Contact) + "] as " + tableAlias);
        sqlBuilder.Append(" ON " + tableAlias + "." + nameof(Contact.Id) + " = TMPIDS." + nameof(Contact.Id));

        var sqlText = sqlBuilder.ToString();

        var command = databaseStoreService.GetDbCommandCreationService().Create(commandText: sqlText, commandType: CommandType.Text);
        databaseStoreService.AssignTransactionOrConnection(command);

        return command;
    }

    /// <summary>
    /// The method gets the command for creating the temporary ID table which is added to select commands for having more efficient queries.
    /// </summary>
    /// <param name="dataStoreService">An instance of the type <see cref="IProvideDatabaseDataStoreService"/> that will be used for creating the command.</param>
    /// <returns>The method returns an instance of the type <see cref="IDbCommand"/> that can be used for creating the temporary ID table.</returns>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        StringBuilder sqlBuilder = new StringBuilder();
        sqlBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
        sqlBuilder.Append(" [" + nameof(TemporaryIdTable.Id) + "] uniqueIdentifier NOT NULL);");
        // The primary key makes the join an index seek. It would reject duplicate IDs with a
        // constraint violation, so the callers make the IDs distinct before they are inserted.
        sqlBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");

        var sqlText = sqlBuilder.ToString();

        var command = dataStoreService.GetDbCommandCreationService().Create(commandText: sqlText, commandType: CommandType.Text);
        dataStoreService.AssignTransactionOrConnection(command);

        return command;
    }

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
    /// The method gets the command for dropping the temporary table that has been created. 
    /// </summary>
    /// <param name="dataStoreService">An instance of the type <see cref="IProvideDatabaseDataStoreService"/> that will be used for creating the command.</param>
    /// <returns>The method returns an instance of the type <see cref="IDbCommand"/> that can be used for dropping the temporary table that has been created.</returns>
    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        StringBuilder sqlBuilder = new StringBuilder();
        sqlBuilder.Append($"DROP TABLE {_temporaryTableName};");

        var sqlText = sqlBuilder.ToString();

        var command = dataStoreService.GetDbCommandCreationService().Create(commandText: sqlText, commandType: CommandType.Text);
        dataStoreService.AssignTransactionOrConnection(command);

        return command;
    }

    /// <summary>
    /// The method gets the command for inserting IDs into the temporary ID table.
    /// </summary>
    /// <param name="dataStoreService">An instance of the type <see cref="IProvideDatabaseDataStoreService"/> that will be used for creating the command.</param>
    /// <param name="ids">An <see cref="IEnumerable{T}"/> whose type parameter is <see cref="Guid"/>. The IDs that shall be inserted into the temporary ID table.</param>
    /// <returns>The method returns an instance of the type <see cref="IDbCommand"/> that can be used for inserting the IDs into the temporary table that has been created.</returns>
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
    {
        StringBuilder sqlBuilder = new StringBuilder();

        // INSERT INTO #TMPIDS ([Id]) SELECT @Id1 UNION ALL SELECT @Id2
        sqlBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");

        var parameters = new List<IDbDataParameter>();
        var column = 0;
        string selectClause = " ";

        foreach (var id in ids)
        {
            // Parameter names restart at @Id0 for each chunk, because each chunk gets its own
            // command.
            var parameterName = $"@{nameof(TemporaryIdTable.Id)}{column++}";
            var parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName: parameterName, value: id, parameterType: PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.UniqueIdentifier);
            parameters.Add(parameter);
            // The values are chained with UNION ALL SELECT, so one statement inserts the whole
            // chunk. The first pass has only a blank prefix.
            sqlBuilder.Append($"{selectClause} SELECT {parameterName}");
            selectClause = " UNION ALL ";
        }

        var sqlText = sqlBuilder.ToString();

        var command = dataStoreService.GetDbCommandCreationService().Create(commandText: sqlText, commandType: CommandType.Text);

        foreach (var parameter in parameters)
        {
            // The null-conditional operator means that no parameters are added if the created
            // command exposes no parameter collection.
            command.Parameters?.Add(parameter);
        }

        dataStoreService.AssignTransactionOrConnection(command);
        return command;
    }

    #endregion

    #region Nested types

    /// <summary>
    /// The class represents the <see cref="TemporaryIdTable"/> table.
    /// </summary>
    private static class TemporaryIdTable
    {
        /// <summary>
        /// The property represents the [ID] database column.
        /// </summary>
        public static Guid? Id { get; set; }
    }

    #endregion
}
