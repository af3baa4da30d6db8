/*
 * Loads full user rows for a set of user IDs by staging the distinct IDs in a SQL Server local
 * temporary table and joining it to the user table. Get and GetAsync run the same order of steps:
 * create the temp table with a primary key on its Id column, insert all IDs in one parameterised
 * INSERT, run the join query, then drop the table. Every command takes its connection from the one
 * data store service started for the call, so the later steps can see the '#' table, which lives
 * only in the session that created it. The temp table name is fixed per instance and used by every
 * call on that instance. On any failure the error is logged, a drop is attempted and the original
 * exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.UserManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement.DeviceUsers
{
    /// <summary>
    /// Keeps no state between calls except the logger, the data store factory and the temp table
    /// name below.
    /// </summary>
    internal class LoadDeviceUsersByIdsDataAccessService : ILoadDeviceUsersByIdsDataAccessService
    {
        /// <summary>
        /// Single column of the temp table; the create, insert, join and primary key all refer to
        /// it through this constant.
        /// </summary>
        private static readonly string TempIdTableIdColumnName = "Id";
        private static readonly string TempIdTableIdParameterName = "@Id";
        /// <summary>
        /// Built once when the instance is created. The '#' prefix makes it a session-local temp
        /// table, and dashes are replaced because they are not allowed in an unbracketed T-SQL
        /// identifier, so a GUID like aaaa-bbbb gives #TemporaryIdTable_aaaa_bbbb.
        /// </summary>
        private readonly string _tempIdTableName = $"#TemporaryIdTable_{Guid.NewGuid().ToString().Replace("-","_")}";

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        public LoadDeviceUsersByIdsDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// A null argument throws, and an empty sequence returns an empty list without opening the
        /// data store. The sequence is enumerated more than once (Any, then Distinct), so a lazy
        /// source is evaluated again each time.
        /// </summary>
        public IEnumerable<User> Get(IEnumerable<Guid> userIds) 
        {
            if (userIds == null) throw new ArgumentNullException(nameof(userIds));
            if (!userIds.Any()) return new List<User>();
            // Started before the try block, so a failure while starting it is neither logged here
            // nor followed by a drop attempt.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {                
                var createTemporaryTableCommand = GetCreateTemporaryTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(createTemporaryTableCommand); 

                // The distinct array serves both the insert and the row limit of the load query.
                // For example, IDs {A, B, A} give two parameters and SELECT TOP 2.
                var userIdList = userIds.Distinct().ToArray();
                var insertIdsIntoTemporaryTableCommand =
                    GetInsertUserIdsIntoTemporaryTableCommand(databaseStoreService, userIdList.ToArray());
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsIntoTemporaryTableCommand);
                
                // TOP uses the number of distinct IDs passed in. The primary key on the temp table
                // accepts each ID only once, so the IDs are made distinct first.
                var loadCommand = GetLoadCommand(databaseStoreService, userIdList.Length);
                var loadUserProvider = databaseStoreService.GetEntitiesProviderService<User>();
                // The entity provider turns each row of the join into a User. IDs with no matching
                // user simply produce no row, so the result can be shorter than the ID list.
                var userList = loadUserProvider.Get(loadCommand);

                var dropTemporaryTableCommand = GetDropTemporaryTableCommand(databaseStoreService);
                // The drop runs here on success. If an earlier step throws, the catch block drops
                // the temp table.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryTableCommand);

                return userList;
            }
            catch (Exception exception)
            {
                // Logged here because the method rethrows and the caller only sees the exception.
                _logger.Error(exception, "Failure while retrieving user list by IDs.");
                // Also runs when the failure came before the table existed. That drop then fails
                // as well, and TryDropTemporaryTable only logs it.
                TryDropTemporaryTable(databaseStoreService);
                // A bare throw keeps the original stack trace, so the drop step cannot replace the
                // caller's exception.
                throw;
            }
        }
      
        /// <summary>
        /// Same steps and failure handling as Get. The token goes to every database call in the try
        /// block. The cleanup drop in the catch is synchronous and cannot be cancelled.
        /// </summary>
        public async Task<IEnumerable<User>> GetAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken) 
        {
            if (userIds == null) throw new ArgumentNullException(nameof(userIds));
            if (!userIds.Any()) return new List<User>();
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {
                var createTemporaryTableCommand = GetCreateTemporaryTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(
                    createTemporaryTableCommand, cancellationToken);

                var userIdList = userIds.Distinct().ToArray();
                var insertIdsIntoTemporaryTableCommand =
                    GetInsertUserIdsIntoTemporaryTableCommand(databaseStoreService, userIdList.ToArray());
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(
                    insertIdsIntoTemporaryTableCommand, cancellationToken);
                
                var loadCommand = GetLoadCommand(databaseStoreService, userIdList.Length);
                var loadUserProvider = databaseStoreService.GetEntitiesProviderService<User>();
                var userList = await loadUserProvider.GetAsync(loadCommand, cancellationToken);

                var dropTemporaryTableCommand = GetDropTemporaryTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(
                    dropTemporaryTableCommand, cancellationToken);

                return userList;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while retrieving user list by IDs (async).");
                TryDropTemporaryTable(databaseStoreService);
                throw;
            }
        }

        /// <summary>
        /// Sends one batch with two statements: CREATE TABLE with a NOT NULL uniqueidentifier
        /// column, then ALTER TABLE to add the primary key. The key makes a duplicate ID fail the
        /// insert, which is why callers pass distinct IDs.
        /// </summary>
        private IDbCommand GetCreateTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"CREATE TABLE {_tempIdTableName}");
            stringBuilder.Append($" ( {TempIdTableIdColumnName} uniqueIdentifier NOT NULL);");
            // The constraint name gets a fresh GUID in "N" format (32 hex digits, no dashes) on
            // each call. Constraint names on temp tables must be unique across sessions, while the
            // table name itself is scoped to its session.
            stringBuilder.Append($" ALTER TABLE {_tempIdTableName}" +
                                 $" ADD CONSTRAINT [PK_{nameof(TemporaryIdTable)}_{Guid.NewGuid():N}] PRIMARY KEY ([{TempIdTableIdColumnName}] ASC);");
            var sql = stringBuilder.ToString();
            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sql);
            dbCommand.Connection = dataStoreService.GetDbConnection();
            return dbCommand;
        }

        /// <summary>
        /// Swallows and logs any error from the drop, so the exception being handled in the
        /// caller's catch block is the one that propagates.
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
        /// Unlike the create, insert and load commands, this one is also bound to the data store's
        /// current transaction.
        /// </summary>
        private IDbCommand GetDropTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"DROP TABLE {_tempIdTableName};");
            var sql = stringBuilder.ToString();
            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sql);
            dbCommand.Connection = dataStoreService.GetDbConnection();
            dbCommand.Transaction = dataStoreService.GetDbTransaction();
            return dbCommand;
        }

        private IDbCommand GetInsertUserIdsIntoTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService, Guid[] userIds)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"INSERT INTO {_tempIdTableName} ({TempIdTableIdColumnName})");
            var idParameterList = new List<IDbDataParameter>();
            var idParameterCounter = 0;
            // Before the first SELECT this is a plain space; after the first pass it switches to "
            // UNION ALL ", so the keyword only goes between rows.
            var unionOrSelect = " ";
            foreach (var userId in userIds)
            {
                // The post-increment makes the first ID @Id0, and numbering follows array order.
                var idParameterName = $"{TempIdTableIdParameterName}{idParameterCounter++}";
                var idParameter = dataStoreService
                    .GetDbCommandParameterService()
                    .Create(
                        idParameterName,
                        userId,
                        false,
                        DatabaseColumnType.Uuid);
                idParameterList.Add(idParameter);

                stringBuilder.Append($"{unionOrSelect} SELECT {idParameterName}");

                unionOrSelect = " UNION ALL ";
            }
            var sql = stringBuilder.ToString();
            
            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sql);
            foreach (var idParameter in idParameterList)
            {
                dbCommand.Parameters?.Add(idParameter);
            }
            dbCommand.Connection = dataStoreService.GetDbConnection();

            return dbCommand;
        }

        /// <summary>
        /// chunkSize becomes the TOP limit. Callers pass the number of distinct IDs, and each ID
        /// matches at most one user row through the primary key on Id, so no matched row is cut
        /// off. Column names come from the User schema held by the data manipulation service, not
        /// from literals.
        /// </summary>
        private IDbCommand GetLoadCommand(IProvideDatabaseDataStoreService dataStoreService, int chunkSize)
        {
            var u = "U";
            var userDataManipulationService = dataStoreService.GetDataManipulationService<User>();
            var userSchema = userDataManipulationService.GetSchema();
            
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"SELECT TOP {chunkSize}");
            stringBuilder.Append($" {u}.{userSchema.GetColumnName(nameof(User.Id))}");
            stringBuilder.Append($",{u}.{userSchema.GetColumnName(nameof(User.LoginName))}");
            stringBuilder.Append($",{u}.{userSchema.GetColumnName(nameof(User.Password))}");
            stringBuilder.Append($",{u}.{userSchema.GetColumnName(nameof(User.PasswordSalt))}");
            stringBuilder.Append($",{u}.{userSchema.GetColumnName(nameof(User.ProfileId))}");
            stringBuilder.Append($",{u}.{userSchema.GetColumnName(nameof(User.Language))}");
            stringBuilder.Append($",{u}.{userSchema.GetColumnName(nameof(User.FacilityId))}");
            stringBuilder.Append($",{u}.{userSchema.GetColumnName(nameof(User.Created))}");
            stringBuilder.Append($",{u}.{userSchema.GetColumnName(nameof(User.Modified))}");
            stringBuilder.Append($" FROM {_tempIdTableName}");
            // The user table name is bracketed, and the alias U keeps the select list and join
            // condition short. The temp table is referenced by its full generated name.
            stringBuilder.Append($" INNER JOIN [{userSchema.Name}] as {u}");
            stringBuilder.Append($" ON {u}.{userSchema.GetColumnName(nameof(User.Id))} = {_tempIdTableName}.{TempIdTableIdColumnName}");
            // Rows come back in OrderNumber order, not in the order of the IDs passed in.
            stringBuilder.Append($" ORDER BY {u}.{userSchema.GetColumnName(nameof(User.OrderNumber))} ASC");
            var sql = stringBuilder.ToString();
            var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sql);
            dbCommand.Connection = dataStoreService.GetDbConnection();
            return dbCommand;
        }

        /// <summary>
        /// Here its name appears only inside the primary key constraint name built in
        /// GetCreateTemporaryTableCommand.
        /// </summary>
        internal class TemporaryIdTable
        {
            public Guid Id { get; set; }
        }
    }
}
