/*
 * Loads profile-to-access-permission associations from a SQL Server database, either every
 * association of one profile or a grid of requested profile and permission IDs. The single-profile
 * path builds a filtered SELECT through the data store's fluent builder and lets the entity
 * provider map the rows. The filter path runs four commands in order on the store's connection and
 * transaction: create a uniquely named local temporary table, insert every requested (profile,
 * permission) pair, left join those pairs against the association table, then drop the temporary
 * table. The left join keeps pairs that have no stored association, and COALESCE turns their
 * missing flag into false. If a filter step throws, a best-effort drop runs and its own failure is
 * only logged.
 */
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.ProfileManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement.AccessPermissionAssociations
{
    /// <summary>
    /// The sync and async methods run the same steps in the same order. They differ only in
    /// awaiting the execution calls and in their log and error message text.
    /// </summary>
    internal class ProfileAccessPermissionAssociationListDataAccessLoadService : ILoadAccessPermissionAssociationsDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Set once per instance. In SQL Server the '#' prefix makes a local temporary table,
        /// visible only to the session that created it. The GUID, with its dashes replaced by
        /// underscores, leaves only letters, digits and underscores after the '#'. Every
        /// LoadByFilter call on the same instance reuses this name, so the table has to be gone
        /// before the next call creates it again.
        /// </summary>
        private readonly string _tempIdTableName = $"#TemporaryAccessPermissionIdTable_{Guid.NewGuid().ToString().Replace("-", "_")}";

        public ProfileAccessPermissionAssociationListDataAccessLoadService(
            ILogFactoryService logFactoryService
            , IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The log factory is only needed to create the logger, so it is checked but not
            // stored. A null data store factory also fails here rather than on the first load.
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Builds a SELECT of all columns filtered on ProfileId and hands it to the entity
        /// provider, which maps the rows to associations. Any exception is logged and rethrown
        /// unchanged, not wrapped as in the filter path.
        /// </summary>
        public IEnumerable<ProfileAccessPermissionAssociation> Load(Guid profileId)
        {
            // The store service is fetched outside the try, so a failure to get it is neither
            // logged nor handled here.
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                IDbCommand dbCommand = GetLoadProfileAccessPermissionAssociationsCommand(databaseStoreService, profileId);

                var dataProvider = databaseStoreService.GetEntitiesProviderService<ProfileAccessPermissionAssociation>();
                // Returned as the provider gives it, without ToList. The filter path, by contrast,
                // reads all rows before it drops its table.
                IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissions = dataProvider.Get(dbCommand);

                return profileAccessPermissions;
            }
            catch (Exception exception)
            {
                // Write exception to logger
                _logger.Error(exception, $"Failure while loading all {nameof(ProfileAccessPermissionAssociation)}s.");
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Same steps as Load, with the row read awaited and the token passed to the provider.
        /// </summary>
        public async Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadAsync(Guid profileId, CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                IDbCommand dbCommand = GetLoadProfileAccessPermissionAssociationsCommand(databaseStoreService, profileId);

                var dataProvider = databaseStoreService.GetEntitiesProviderService<ProfileAccessPermissionAssociation>();
                IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissions = await dataProvider.GetAsync(dbCommand, cancellationToken);

                return profileAccessPermissions;
            }
            catch (Exception exception)
            {
                // Write exception to logger
                _logger.Error(exception, $"Failure while loading all {nameof(ProfileAccessPermissionAssociation)}s async.");
                throw;
            }
        }

        /// <inheritdoc />
        public IEnumerable<ProfileAccessPermissionAssociation> LoadByFilter(DtoAccessPermissionLoadFilter loadFilter)
        {
            // A null filter, or a null or empty ID list, is rejected before any database work. An
            // empty list would leave the INSERT with no SELECT rows at all.
            if (loadFilter is null) throw new ArgumentNullException(nameof(loadFilter));
            if (loadFilter.AccessPermissionIds?.Any() != true) throw new ArgumentOutOfRangeException(nameof(loadFilter.AccessPermissionIds));
            if (loadFilter.UserProfileIds?.Any() != true) throw new ArgumentOutOfRangeException(nameof(loadFilter.UserProfileIds));

            // Duplicates are removed so every inserted pair is unique. For example, permissions
            // [A, A, B] and profiles [P] become [A, B] and [P], giving 2 pairs instead of 3.
            var profileAccessPermissions = loadFilter.AccessPermissionIds?.Distinct().ToArray() ?? new Guid[0];
            var profileIds = loadFilter.UserProfileIds?.Distinct().ToArray() ?? new Guid[0];

            // Obtained before the try, so both catch blocks have a store through which to drop the
            // table.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                // Step 1 of 4: create the empty temporary table with its composite key.
                IDbCommand createTemporaryTableCommand = GetCreateTemporaryTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(createTemporaryTableCommand);
                stopwatch.Stop();
                _logger.Debug($"Tempoary Table Creation took {stopwatch.ElapsedMilliseconds} ms");

                stopwatch.Reset();
                stopwatch.Start();
                // Step 2: insert every pair. Profile IDs go first, matching the method's parameter
                // order; swapping them would store permission IDs in the profile column.
                IDbCommand insertTemporaryDataCommand = GetInsertAccessPermissionIdsIntoTemporaryTableCommand(databaseStoreService, profileIds, profileAccessPermissions);
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertTemporaryDataCommand);
                stopwatch.Stop();
                _logger.Debug($"Inject {profileAccessPermissions.Length} IDs into table \"{_tempIdTableName}\" took {stopwatch.ElapsedMilliseconds} ms");

                stopwatch.Reset();
                stopwatch.Start();
                // The temporary table holds exactly profiles × permissions rows. For example, 2
                // profiles and 3 permissions give 6, and this count becomes the TOP limit of the
                // load query.
                int permissionAmount = profileIds.Length * profileAccessPermissions.Length;
                IDbCommand getAccessPermissionsCommand = GetAccessPermissionsLoadCommand(databaseStoreService, permissionAmount);
                var dataProvider = databaseStoreService.GetEntitiesProviderService<ProfileAccessPermissionAssociation>();
                // ToList reads every row now, while the temporary table still exists, so the drop
                // below cannot run before the results are fully read.
                var loadedProfileAccessPermissions = dataProvider.Get(getAccessPermissionsCommand).ToList();
                stopwatch.Stop();
                _logger.Debug($"Receiving {loadedProfileAccessPermissions.Count()} IDs took {stopwatch.ElapsedMilliseconds} ms");

                stopwatch.Restart();
                // Restart resets and starts in one call, so only the drop is timed.
                IDbCommand dropTemporaryTableCommand = GetDropTemporaryTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryTableCommand);

                // Log timings
                _logger.Debug($"Drop temporary table \"{_tempIdTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // The table is already dropped here, so a successful call leaves nothing behind
                // for the next call on this instance.
                return loadedProfileAccessPermissions;
            }
            catch (DbException dbException)
            {
                // Write exception to logger
                string errorMessage = "Data store failure while loading access permission associations for a requested set of access permission ID's";
                // DbException is caught first, so database errors are wrapped in
                // DataStoreException. Every other exception falls to the general catch and is
                // rethrown as it is.
                _logger.Error(dbException, errorMessage);

                // Best-effort cleanup. TryDropTemporaryTable logs its own failure instead of
                // throwing, so the wrapped DbException below is what the caller sees.
                TryDropTemporaryTable(databaseStoreService);

                // Wrap exception in new exception
                throw new DataStoreException(errorMessage, dbException);
            }
            catch (Exception exception)
            {
                // Write exception to logger
                string errorMessage = "Failure while loading access permission associations for a requested set of access permission ID's";
                _logger.Error(exception, errorMessage);

                // This also runs when the create step itself failed. In that case the drop may
                // fail too, and that failure is only logged.
                TryDropTemporaryTable(databaseStoreService);
                throw;
            }
        }

        /// <summary>
        /// Async twin of LoadByFilter. Each database step is awaited with the token, but the
        /// cleanup in both catch blocks calls the synchronous TryDropTemporaryTable.
        /// </summary>
        public async Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadByFilterAsync(DtoAccessPermissionLoadFilter loadFilter, CancellationToken cancellationToken)
        {
            if (loadFilter is null) throw new ArgumentNullException(nameof(loadFilter));
            if (loadFilter.AccessPermissionIds?.Any() != true) throw new ArgumentOutOfRangeException(nameof(loadFilter.AccessPermissionIds));
            if (loadFilter.UserProfileIds?.Any() != true) throw new ArgumentOutOfRangeException(nameof(loadFilter.UserProfileIds));

            Guid[] profileAccessPermissions = loadFilter.AccessPermissionIds?.Distinct().ToArray() ?? new Guid[0];
            Guid[] profileIds = loadFilter.UserProfileIds?.Distinct().ToArray() ?? new Guid[0];

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                var stopwatch = new Stopwatch();

                // Create temporary storage table
                stopwatch.Start();
                IDbCommand createTemporaryTableCommand = GetCreateTemporaryTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(createTemporaryTableCommand, cancellationToken);
                stopwatch.Stop();
                _logger.Debug($"Tempoary Table Creation took {stopwatch.ElapsedMilliseconds} ms");

                // Insert requested ids into temporary table
                stopwatch.Reset();
                stopwatch.Start();
                IDbCommand insertTemporaryDataCommand = GetInsertAccessPermissionIdsIntoTemporaryTableCommand(databaseStoreService, profileIds, profileAccessPermissions);
                // As in the sync path, the insert runs through ExecuteScalarAsync and its result
                // is not read.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertTemporaryDataCommand, cancellationToken);
                stopwatch.Stop();
                _logger.Debug($"Inject {profileAccessPermissions.Length} IDs into table \"{_tempIdTableName}\" took {stopwatch.ElapsedMilliseconds} ms");

                // Load results from query table
                stopwatch.Reset();
                stopwatch.Start();
                int permissionAmount = profileIds.Length * profileAccessPermissions.Length;
                IDbCommand getAccessPermissionsCommand = GetAccessPermissionsLoadCommand(databaseStoreService, permissionAmount);
                var dataProvider = databaseStoreService.GetEntitiesProviderService<ProfileAccessPermissionAssociation>();
                // Awaited and materialized before the drop, for the same reason as in
                // LoadByFilter.
                var loadedProfileAccessPermissions = (await dataProvider.GetAsync(getAccessPermissionsCommand, cancellationToken)).ToList();
                stopwatch.Stop();
                _logger.Debug($"Receiving {loadedProfileAccessPermissions.Count()} IDs took {stopwatch.ElapsedMilliseconds} ms");

                // Delete temporary table
                stopwatch.Restart();
                IDbCommand dropTemporaryTableCommand = GetDropTemporaryTableCommand(databaseStoreService);
                // If the token is cancelled at any awaited step, the exception reaches one of the
                // catch blocks, which drops the table synchronously.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryTableCommand, cancellationToken);

                // Log timings
                _logger.Debug($"Load Patient Data: Drop temporary table took {stopwatch.ElapsedMilliseconds:N0} ms");

                return loadedProfileAccessPermissions;
            }
            catch (DbException dbException)
            {
                // Write exception to logger
                string errorMessage = $"Data store failure while loading access permission associations for a requested set of access permission ID's async";
                _logger.Error(dbException, errorMessage);

                TryDropTemporaryTable(databaseStoreService);

                // Wrap exception in new exception
                throw new DataStoreException(errorMessage, dbException);
            }
            catch (Exception exception)
            {
                // Write exception to logger
                string errorMessage = $"Failure while loading access permission associations for a requested set of access permission ID's async";
                _logger.Error(exception, errorMessage);

                TryDropTemporaryTable(databaseStoreService);
                throw;
            }
        }

        #region Private Members

        /// <summary>
        /// Uses the data store's fluent builder rather than hand-written SQL: all columns of the
        /// association entity, with one equality filter on ProfileId set to the value passed in.
        /// </summary>
        private IDbCommand GetLoadProfileAccessPermissionAssociationsCommand(
            IProvideDatabaseDataStoreService databaseStoreService
            , Guid profileId)
        {
            if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));

            var dataManipulationCommandService = databaseStoreService.GetDataManipulationService<ProfileAccessPermissionAssociation>();
            IDbCommand dbCommand = dataManipulationCommandService
                .UseAllColumns()
                .WhereColumnValue(c => c.ProfileId, profileId)
                .GetSelectCommand(databaseStoreService);
            return dbCommand;
        }

        /// <summary>
        /// Reads the grid: every temporary-table row, left joined to the association table on both
        /// profile and permission ID. The chunkSize caps the row count with TOP, and the aliases
        /// rename the temporary columns to the entity's property names.
        /// </summary>
        private IDbCommand GetAccessPermissionsLoadCommand(
            IProvideDatabaseDataStoreService dataStoreService
            , int chunkSize)
        {
            var tableScriptBuilder = new StringBuilder();
            // chunkSize is written into the SQL text as an integer, not passed as a parameter.
            // With 2 profiles and 3 permissions this gives SELECT TOP 6.
            tableScriptBuilder.Append($"SELECT TOP {chunkSize}");
            tableScriptBuilder.Append($"  TMPTBL.{nameof(TemporaryAccessPermissionIdTable.UserProfileId)}      AS {nameof(ProfileAccessPermissionAssociation.ProfileId)}");
            // Both nameof expressions yield AccessPermissionId, so the temporary column is found
            // even though the nameof names the entity class.
            tableScriptBuilder.Append($", TMPTBL.{nameof(ProfileAccessPermissionAssociation.AccessPermissionId)} AS {nameof(ProfileAccessPermissionAssociation.AccessPermissionId)}");
            // After the left join, a pair with no matching association row has a NULL flag.
            // COALESCE turns it into BIT 0, so a missing association reads as false rather than
            // null.
            tableScriptBuilder.Append($", COALESCE(PAPA.{nameof(ProfileAccessPermissionAssociation.AccessPermissionFlag)}, cast(0 as BIT)) AS {nameof(ProfileAccessPermissionAssociation.AccessPermissionFlag)}");
            // The temporary table name is unbracketed here but bracketed in the create, insert and
            // drop commands. It holds only the leading '#', letters, digits and underscores.
            tableScriptBuilder.Append($" FROM {_tempIdTableName} AS TMPTBL");
            // The association table is named after the entity class.
            tableScriptBuilder.Append($" LEFT JOIN [{nameof(ProfileAccessPermissionAssociation)}] as PAPA");
            tableScriptBuilder.Append($" ON   PAPA.{nameof(ProfileAccessPermissionAssociation.AccessPermissionId)} = TMPTBL.{nameof(ProfileAccessPermissionAssociation.AccessPermissionId)}");
            tableScriptBuilder.Append($" AND  PAPA.{nameof(ProfileAccessPermissionAssociation.ProfileId)}          = TMPTBL.{nameof(TemporaryAccessPermissionIdTable.UserProfileId)} ");

            var createTableScript = tableScriptBuilder.ToString();
            var createDataStructureCommand = dataStoreService.GetDbCommandCreationService().Create(createTableScript, CommandType.Text);
            // Connection and transaction come from the store service, as in every command here. A
            // local temporary table exists only in the session that created it, so all four steps
            // must share this connection.
            createDataStructureCommand.Connection = dataStoreService.GetDbConnection();
            createDataStructureCommand.Transaction = dataStoreService.GetDbTransaction();
            return createDataStructureCommand;
        }

        /// <summary>
        /// Creates the two GUID columns, both NOT NULL, then adds the composite primary key in a
        /// second statement of the same batch.
        /// </summary>
        private IDbCommand GetCreateTemporaryTableCommand(
            IProvideDatabaseDataStoreService dataStoreService)
        {
            var tableScriptBuilder = new StringBuilder();
            tableScriptBuilder.Append($"CREATE TABLE [{_tempIdTableName}]");
            tableScriptBuilder.Append($" ([{nameof(TemporaryAccessPermissionIdTable.UserProfileId)}] uniqueIdentifier NOT NULL");
            tableScriptBuilder.Append($" ,[{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}] uniqueIdentifier NOT NULL);");
            // The primary key is the (profile, permission) pair. A duplicate ID in either request
            // list would insert the same pair twice, so both lists are made distinct first.
            tableScriptBuilder.Append($" ALTER TABLE [{_tempIdTableName}] ADD CONSTRAINT [PK_{nameof(TemporaryAccessPermissionIdTable)}_{Guid.NewGuid():N}] PRIMARY KEY ([{nameof(TemporaryAccessPermissionIdTable.UserProfileId)}],[{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}] ASC);");

            // The key constraint appended above gets a new GUID in its name on every call,
            // separate from the table-name GUID. SQL Server needs constraint names to be unique
            // within a schema, and temporary tables from all sessions live in tempdb.
            var createTableScript = tableScriptBuilder.ToString();
            var createDataStructureCommand = dataStoreService.GetDbCommandCreationService().Create(createTableScript, CommandType.Text);
            createDataStructureCommand.Connection = dataStoreService.GetDbConnection();
            createDataStructureCommand.Transaction = dataStoreService.GetDbTransaction();
            return createDataStructureCommand;
        }

        /// <summary>
        /// Cleanup used only from the catch blocks. It runs the drop synchronously and logs any
        /// failure rather than rethrowing it, so it never replaces the exception being handled.
        /// </summary>
        private void TryDropTemporaryTable(IProvideDatabaseDataStoreService dataStoreService)
        {
            try
            {
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryTableCommand(dataStoreService));
            }
            catch (Exception dropException)
            {
                _logger.Error(dropException, $"Dropping temporary table \"{_tempIdTableName}\" failed.");
            }
        }

        /// <summary>
        /// A single DROP TABLE on the per-instance name, used both on the success path and by
        /// TryDropTemporaryTable.
        /// </summary>
        private IDbCommand GetDropTemporaryTableCommand(
            IProvideDatabaseDataStoreService dataStoreService)
        {
            var tableScriptBuilder = new StringBuilder();
            tableScriptBuilder.Append($"DROP TABLE [{_tempIdTableName}];");

            var createTableScript = tableScriptBuilder.ToString();
            var createDataStructureCommand = dataStoreService.GetDbCommandCreationService().Create(createTableScript, CommandType.Text);
            createDataStructureCommand.Connection = dataStoreService.GetDbConnection();
            createDataStructureCommand.Transaction = dataStoreService.GetDbTransaction();
            return createDataStructureCommand;
        }

        /// <summary>
        /// Builds one INSERT that adds every (profile, permission) combination as SELECT rows
        /// joined by UNION ALL. Each profile gets one parameter, reused across its rows. Each
        /// permission gets one parameter, reused across all profiles.
        /// For example, 2 profiles and 3 permissions give 2 + 3 = 5 parameters and 6 SELECT rows.
        /// </summary>
        private IDbCommand GetInsertAccessPermissionIdsIntoTemporaryTableCommand(
            IProvideDatabaseDataStoreService dataStoreService
            , Guid[] userProfileIds
            , Guid[] accessPermissionIds)
        {
            // The column list names UserProfileId first, so every SELECT row below must put the
            // profile parameter before the permission parameter.
            var tableScriptBuilder = new StringBuilder();
            tableScriptBuilder.Append($"INSERT INTO [{_tempIdTableName}] ([{nameof(TemporaryAccessPermissionIdTable.UserProfileId)}], [{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}])");

            var dbParameters = new List<IDbDataParameter>();
            // Both counters run across the whole command, not per outer loop, so every parameter
            // name is unique. The permission counter reaches the number of permissions.
            int iUserProfileId = 0, iAccessPermissionId = 0;

            // Permission parameters are created once up front and their names kept. The inner loop
            // then reuses them for every profile instead of adding new parameters.
            var accessPermissionIdParameterNames = new List<string>();
            foreach (var accessPermissionId in accessPermissionIds)
            {
                // Create parameter for access permission
                var curAccessPermissionIdParameterName = $"@{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}{iAccessPermissionId++}";
                var curAccessPermissionIdParameter = dataStoreService.GetDbCommandParameterService().Create(curAccessPermissionIdParameterName, accessPermissionId, false, DatabaseColumnType.Guid, null, ParameterDirection.Input);
                dbParameters.Add(curAccessPermissionIdParameter);
                accessPermissionIdParameterNames.Add(curAccessPermissionIdParameterName);
            }

            // Starts as a space so the first SELECT follows the column list directly; after the
            // first row it becomes UNION ALL. With 2 profiles and 2 permissions the rows are
            // SELECT @UserProfileId0, @AccessPermissionId0 UNION ALL SELECT @UserProfileId0,
            // @AccessPermissionId1 UNION ALL SELECT @UserProfileId1, @AccessPermissionId0 UNION
            // ALL SELECT @UserProfileId1, @AccessPermissionId1.
            string unionTag = " ";
            foreach (var userProfileId in userProfileIds)
            {
                // Create parameter for user profile
                var curUserProfileIdParameterName = $"@{nameof(TemporaryAccessPermissionIdTable.UserProfileId)}{iUserProfileId++}";
                var curUserProfileIdParameter = dataStoreService.GetDbCommandParameterService().Create(curUserProfileIdParameterName, userProfileId, false, DatabaseColumnType.Guid, null, ParameterDirection.Input);
                dbParameters.Add(curUserProfileIdParameter);

                // Pairs the current profile with every permission name, so the rows run by
                // profile, then by permission.
                foreach (var curAccessPermissionIdParameterName in accessPermissionIdParameterNames)
                {
                    // Add parameters to union construct
                    tableScriptBuilder.Append($"{unionTag} SELECT {curUserProfileIdParameterName}, {curAccessPermissionIdParameterName}");

                    // Switch union tag from implicit to explicit during first run
                    unionTag = " UNION ALL ";
                }
            }

            var createTableScript = tableScriptBuilder.ToString();
            var persistenceCommand = dataStoreService.GetDbCommandCreationService().Create(createTableScript, CommandType.Text);
            // Parameters are attached only after the text is complete. The list holds every
            // permission parameter first, then one parameter per profile.
            foreach (var dbParameter in dbParameters) persistenceCommand.Parameters?.Add(dbParameter);

            persistenceCommand.Connection = dataStoreService.GetDbConnection();
            persistenceCommand.Transaction = dataStoreService.GetDbTransaction();
            return persistenceCommand;
        }
        #endregion

        /// <summary>
        /// Not instantiated in this class. Its property names are read with nameof to name the
        /// temporary table's columns, so renaming a property renames that column in every generated
        /// statement.
        /// </summary>
        private class TemporaryAccessPermissionIdTable
        {
            public Guid AccessPermissionId { get; set; }
            public Guid UserProfileId { get; set; }
        }
    }
}
