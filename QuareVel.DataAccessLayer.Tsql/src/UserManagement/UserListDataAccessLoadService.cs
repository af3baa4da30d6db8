/*
 * Loads User records from a SQL Server database: either all users or only active ones through a
 * generated SELECT, or a given set of IDs through a session-local temporary table. Each public
 * method first gets a started database data store from the factory and runs all its commands on
 * it. The ID-based loads create the temp table, fill it in chunks of 50 with parameterized INSERT
 * batches, join it against the user table and then drop it. The user table's schema is read once,
 * lazily, by Initialize and kept in _userTable, which the join command needs. The temp table name
 * is fixed per instance, so every ID-based call on one instance creates and drops a table of the
 * same name.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    internal class UserListDataAccessLoadService : ILoadUserListDataAccessService
    {
        #region Internal auxiliary types
        /// <summary>
        /// Only the name of UserId is used, through nameof, as the temp table's column name in the
        /// create, insert and join SQL; its value is never read or set here.
        /// </summary>
        private static class TemporaryIdTable
        {
            #region Column names
            public static Guid? UserId { get; set; }
            #endregion Column names
        }
        #endregion Internal auxiliary types

        #region Private fields
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The '#' prefix makes SQL Server create a local temporary table, which exists only on the
        /// connection that created it. The GUID's hyphens are replaced with underscores because
        /// hyphens are not valid in an unquoted identifier.
        /// </summary>
        private readonly string _temporaryTableName = "#TMPUSR_" + Guid.NewGuid().ToString().Replace("-", "_");
        private readonly IProvideSchemaInformationService _schemaInformationService;
        /// <summary>
        /// Set by Initialize after _userTable is loaded; the first, unlocked check in Initialize
        /// reads it to skip the lock.
        /// </summary>
        private bool _isInitialized;
        private readonly object _initializationLocker = new object();
        /// <summary>
        /// Schema of the User table, giving GetLoadUserByIdsCommand the table name and the Id
        /// column name; null until Initialize has run.
        /// </summary>
        private IDatabaseTable _userTable;
        #endregion Private fields

        #region Construction
        public UserListDataAccessLoadService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ITypeResolverService typeResolverService)
        {
            if (typeResolverService is null)
                throw new ArgumentNullException(nameof(typeResolverService));

            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            // Resolved with the same configuration key that every method passes to GetStarted.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        #endregion Construction

        #region Public methods
        /// <summary>
        /// Builds the SELECT with GetLoadUsersCommand and returns the entity provider's result as
        /// it comes; with loadActiveUsersOnly false, no filter is added and every user row is
        /// selected.
        /// </summary>
        public IEnumerable<User> LoadUsers(bool loadActiveUsersOnly)
        {
            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var command = GetLoadUsersCommand(databaseStoreService, loadActiveUsersOnly);

                var entitiesService = databaseStoreService.GetEntitiesProviderService<User>();

                var users = entitiesService.Get(command);

                return users;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all active users.");
                throw;
            }
        }

        /// <summary>
        /// Same steps as LoadUsers(bool), except that the rows are fetched through GetAsync with
        /// the token.
        /// </summary>
        public async Task<IEnumerable<User>> LoadUsersAsync(bool loadActiveUsersOnly, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var command = GetLoadUsersCommand(databaseStoreService, loadActiveUsersOnly);

                var entitiesService = databaseStoreService.GetEntitiesProviderService<User>();

                var users = await entitiesService.GetAsync(command, cancellationToken);

                return users;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all active users async.");
                throw;
            }
        }

        /// <summary>
        /// Stages the IDs in a temporary table in chunks, joins it against the user table, then
        /// drops it. Null input throws ArgumentNullException and an empty sequence throws
        /// ArgumentOutOfRangeException. Duplicate IDs are removed first, as they would break the
        /// temp table primary key.
        /// </summary>
        public IEnumerable<User> LoadUsers(IEnumerable<Guid> userIds)
        {
            if (userIds is null)
                throw new ArgumentNullException(nameof(userIds));

            // ToArray also takes one snapshot of the input, so the chunk loop and the logged count
            // all read the same IDs.
            var userIdList = userIds.Distinct().ToArray();

            if (!userIdList.Any())
                throw new ArgumentOutOfRangeException(nameof(userIdList));

            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            IEnumerable<User> users;
            var isTemporaryTableCreated = false;

            try
            {
                // Must run before GetLoadUserByIdsCommand, which reads _userTable.
                Initialize();

                var stopwatch = new System.Diagnostics.Stopwatch();

                stopwatch.Start();

                stopwatch.Start();
                databaseStoreService
                    .GetDbCommandExecutionService()
                    .ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
                // From here until the drop succeeds, this flag tells the catch block that the
                // table exists and must be cleaned up.
                isTemporaryTableCreated = true;
                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                stopwatch.Start();
                // Each INSERT carries at most 50 IDs, so each batch has at most 50 parameters.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    // Example: 120 distinct IDs give inserts of 50, 50 and 20; the fourth pass
                    // skips 120, gets an empty chunk and ends the loop.
                    var chunkUserIds = userIdList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkUserIds.Any())
                        isDataAvailable = false;
                    else
                    {
                        var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkUserIds);

                        // The scalar result is discarded; only the rows inserted matter.
                        databaseStoreService
                            .GetDbCommandExecutionService()
                            .ExecuteScalar(insertCommand);

                        processedIds += chunkUserIds.Count;
                    }
                }
                stopwatch.Stop();
                _logger.Debug($"Insert of {userIdList.Count()} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                stopwatch.Start();
                var command = GetLoadUserByIdsCommand(databaseStoreService);

                var entitiesService = databaseStoreService.GetEntitiesProviderService<User>();

                // ToList reads every row before the drop below, so nothing is read from the join
                // after the temp table is gone.
                users = entitiesService
                    .Get(command)
                    .ToList();
                stopwatch.Stop();
                _logger.Debug($"Loading {users.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();
                // If an earlier step throws, the catch drops the temp table so a later call on the
                // same session can create it again.
                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                databaseStoreService
                    .GetDbCommandExecutionService()
                    .ExecuteNonQuery(dropCommand);
                // Cleared as soon as the drop returns, so the catch block does not drop again if
                // only the debug logging after it fails.
                isTemporaryTableCreated = false;
                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading users.");
                // The drop runs only if the create succeeded and the normal drop did not; if the
                // create itself fails, the flag is still false.
                if (isTemporaryTableCreated)
                    TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return users;
        }

        /// <summary>
        /// Mirrors LoadUsers(IEnumerable&lt;Guid&gt;) step by step, awaiting the create, the
        /// inserts, the load and the drop with the token; the cleanup drop in the catch goes
        /// through the synchronous TryDropTemporaryIdTable.
        /// </summary>
        public async Task<IEnumerable<User>> LoadUsersAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken)
        {
            if (userIds is null)
                throw new ArgumentNullException(nameof(userIds));

            var userIdList = userIds.Distinct().ToArray();

            if (!userIdList.Any())
                throw new ArgumentOutOfRangeException(nameof(userIdList));

            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            IEnumerable<User> users;
            var isTemporaryTableCreated = false;

            try
            {
                Initialize();

                var stopwatch = new System.Diagnostics.Stopwatch();

                stopwatch.Start();

                stopwatch.Start();
                await databaseStoreService
                    .GetDbCommandExecutionService()
                    .ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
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
                    var chunkUserIds = userIdList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkUserIds.Any())
                        isDataAvailable = false;
                    else
                    {
                        var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkUserIds);

                        await databaseStoreService
                            .GetDbCommandExecutionService()
                            .ExecuteScalarAsync(insertCommand, cancellationToken);

                        processedIds += chunkUserIds.Count;
                    }
                }
                stopwatch.Stop();
                _logger.Debug($"Insert of {userIdList.Count()} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                stopwatch.Start();
                var command = GetLoadUserByIdsCommand(databaseStoreService);

                var entitiesService = databaseStoreService.GetEntitiesProviderService<User>();

                // Materialized before the drop, as in the synchronous overload.
                users = (await entitiesService
                    .GetAsync(command, cancellationToken))
                    .ToList();
                stopwatch.Stop();
                _logger.Debug($"Loading {users.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();
                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService
                    .GetDbCommandExecutionService()
                    .ExecuteNonQueryAsync(dropCommand, cancellationToken);
                isTemporaryTableCreated = false;
                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading users (async).");
                if (isTemporaryTableCreated)
                    TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return users;
        }
        #endregion Public methods

        #region Private auxiliary methods
        /// <summary>
        /// Starts from all User columns and adds an equality filter for each criterion given. For
        /// example, userId set and loadActiveUsersOnly true add filters on both Id and IsActive;
        /// with neither, the SELECT has no filter.
        /// </summary>
        private IDbCommand GetLoadUsersCommand(IProvideDatabaseDataStoreService databaseStoreService, bool loadActiveUsersOnly, Guid? userId = default)
        {
            if (databaseStoreService is null)
                throw new ArgumentNullException(nameof(databaseStoreService));

            var commandDefinition = databaseStoreService
                .GetDataManipulationService<User>()
                .UseAllColumns();

            if (userId.HasValue)
                commandDefinition = commandDefinition
                    .WhereColumnValue(u => u.Id, userId);

            if (loadActiveUsersOnly)
                commandDefinition = commandDefinition
                    .WhereColumnValue(u => u.IsActive, true);

            var command = commandDefinition
                .GetSelectCommand(databaseStoreService);

            return command;
        }

        /// <summary>
        /// The user column list comes from the DML service with alias U, and the rest is raw SQL
        /// joining TMPIDS.UserId to the user table's Id column. Because this is an INNER JOIN, IDs
        /// with no matching user row are left out, so fewer users than IDs can come back.
        /// </summary>
        private IDbCommand GetLoadUserByIdsCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            if (databaseStoreService is null)
                throw new ArgumentNullException(nameof(databaseStoreService));

            var aliasUsers = "U";
            var aliasIds = "TMPIDS";
            var userColumns = databaseStoreService
                .GetDataManipulationService<User>()
                .UseAllColumns()
                .GetColumnNames(aliasUsers);

            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append($" {userColumns}");
            sb.Append($" FROM {_temporaryTableName} as {aliasIds}");
            sb.Append($" INNER JOIN [{_userTable.Name}] AS {aliasUsers}");
            // The database name of the Id column is looked up in the schema by the property name,
            // not taken from the property name itself.
            sb.Append($" ON {aliasIds}.{nameof(TemporaryIdTable.UserId)} = {aliasUsers}.{_userTable.Columns[nameof(User.Id)].Name}");
            var commandDefinition = sb.ToString();

            var command = databaseStoreService
                .GetDbCommandCreationService()
                .Create(commandDefinition);

            databaseStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Sends two statements in one batch: create the single-column table, then add a primary
        /// key on UserId.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sb = new StringBuilder();
            sb.Append($"CREATE TABLE {_temporaryTableName} (");
            sb.Append($" [UserId] uniqueIdentifier NOT NULL);");
            // A fresh GUID in the "N" format (32 hex digits, no hyphens) gives the constraint a
            // different name on each creation. SQL Server keeps temp-table constraint names in the
            // shared tempdb, where one fixed name reused by two sessions would clash.
            sb.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.UserId)} ASC)");

            var commandDefinition = sb.ToString();

            var command = dataStoreService
                .GetDbCommandCreationService()
                .Create(commandDefinition);

            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sb = new StringBuilder();
            sb.Append($"DROP TABLE {_temporaryTableName};");

            var commandDefinition = sb.ToString();

            var command = dataStoreService
                .GetDbCommandCreationService()
                .Create(commandDefinition);

            // The command must run on the data store's connection, because a local temp table
            // exists only on the connection that created it.
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> predefinedCommentIds)
        {
            var sb = new StringBuilder();
            sb.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.UserId)}])");

            var parameters = new List<IDbDataParameter>();

            var providerCounter = 0;
            var str = " ";
            foreach (var predefinedCommentId in predefinedCommentIds)
            {
                var parameterName = "@" + nameof(TemporaryIdTable.UserId) + providerCounter++;
                var parameter = dataStoreService.GetDbCommandParameterService().Create(
                    parameterName: parameterName,
                    value: predefinedCommentId,
                    parameterType: DatabaseColumnType.Guid,
                    parameterDirection: ParameterDirection.Input);
                parameters.Add(parameter);

                sb.Append($"{str} SELECT {parameterName}");

                // Each ID after the first is joined with UNION ALL, which keeps every row instead
                // of removing duplicates.
                str = " UNION ALL ";
            }

            var commandDefinition = sb.ToString();

            var command = dataStoreService
                .GetDbCommandCreationService()
                .Create(commandDefinition);

            foreach (var parameter in parameters)
                command.Parameters?.Add(parameter);

            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Drops the temporary ID table after a failed load; a failure of the drop itself is
        /// logged so the original exception is the one rethrown.
        /// </summary>
        private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService databaseStoreService)
        {
            try
            {
                databaseStoreService
                    .GetDbCommandExecutionService()
                    .ExecuteNonQuery(GetDropTemporaryIdTableCommand(databaseStoreService));
            }
            catch (Exception dropException)
            {
                _logger.Error(dropException, $"Failure while dropping temporary table \"{_temporaryTableName}\".");
            }
        }

        /// <summary>
        /// Double-checked locking: the unlocked check skips the lock once the flag is set, and the
        /// check inside the lock stops a thread that waited on it from reading the schema a second
        /// time.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized)
                return;

            lock (_initializationLocker)
            {
                if (_isInitialized)
                    return;

                _userTable = _schemaInformationService[typeof(User)];

                _isInitialized = true;
            }
        }
        #endregion Private auxiliary methods
    }
}
