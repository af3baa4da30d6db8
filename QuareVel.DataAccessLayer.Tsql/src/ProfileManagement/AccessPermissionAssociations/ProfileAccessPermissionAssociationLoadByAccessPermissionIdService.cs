/*
 * Loads profile access permission associations for a set of access permission IDs by staging the
 * IDs in a SQL Server temporary table and joining it against ProfileAccessPermissionAssociation.
 * Each public method removes duplicate IDs, then runs four commands in a fixed order: create the
 * table with a primary key, insert the IDs as parameters, read the joined rows into a list, and
 * drop the table. All four commands are bound to the started store's connection or transaction,
 * which a # table needs because it is visible only in the session that created it. On failure the
 * table is dropped on a best-effort basis.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement.AccessPermissionAssociations
{
    internal class ProfileAccessPermissionAssociationLoadByAccessPermissionIdService : ILoadAccessPermissionAssociationsByAccessPermissionIdDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The name is fixed once per instance, so each call on the same instance reuses it and
        /// must drop the table before the next call can create it again. Hyphens are replaced by
        /// underscores because the load query uses the name without brackets.
        /// </summary>
        private readonly string _tempIdTableName = $"#TemporaryAccessPermissionIdTable_{Guid.NewGuid().ToString().Replace("-", "_")}";

        public ProfileAccessPermissionAssociationLoadByAccessPermissionIdService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        public IEnumerable<ProfileAccessPermissionAssociation> LoadAnyByAccessPermissionIds(IEnumerable<Guid> accessPermissionIds)
        {
            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            // A null sequence becomes empty. Distinct is needed because the temp table's primary
            // key would reject a duplicate ID on insert; for example, IDs {A, B, A} become {A, B}.
            var uniqueAccessPermissionIds = accessPermissionIds?.Distinct().ToArray() ?? Array.Empty<Guid>();
            // With no IDs, no command runs and an empty result is returned, although the store has
            // already been started.
            if (!uniqueAccessPermissionIds.Any())
            {
                return Array.Empty<ProfileAccessPermissionAssociation>();
            }

            IEnumerable<ProfileAccessPermissionAssociation> loadedProfileAccessPermissions;
            try
            {
                var stopwatch = new Stopwatch();

                stopwatch.Start();
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(this.GetCreateTemporaryTableCommand(databaseStoreService));
                stopwatch.Stop();
                this._logger.Debug($"Tempoary Table Creation took {stopwatch.ElapsedMilliseconds} ms");

                stopwatch.Reset();
                stopwatch.Start();
                var insertAccessPermissionIdsIntoTemporaryTableCommand = this.GetInsertAccessPermissionIdsIntoTemporaryTableCommand(databaseStoreService, uniqueAccessPermissionIds);
                // ExecuteScalar runs the multi-row insert; its return value is not used.
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertAccessPermissionIdsIntoTemporaryTableCommand);
                stopwatch.Stop();
                this._logger.Debug($"Inject {uniqueAccessPermissionIds.Length} IDs into table \"{this._tempIdTableName}\" took {stopwatch.ElapsedMilliseconds} ms");

                stopwatch.Reset();
                stopwatch.Start();
                var accessPermissionLoadCommand = this.GetAccessPermissionsLoadCommand(databaseStoreService);
                var accessPermissionsLoadingService = databaseStoreService.GetEntitiesProviderService<ProfileAccessPermissionAssociation>();
                // ToList forces every row to be read before the temporary table is dropped below.
                loadedProfileAccessPermissions = accessPermissionsLoadingService.Get(accessPermissionLoadCommand).ToList();
                stopwatch.Stop();
                this._logger.Debug($"Receiving {loadedProfileAccessPermissions.Count()} IDs took {stopwatch.ElapsedMilliseconds} ms");

                // The drop is not in a finally block; if an earlier step throws, the catch blocks
                // drop the table, so a later call on this instance hits no name clash.
                stopwatch.Restart();
                var dropTemporaryTableCommand = this.GetDropTemporaryTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryTableCommand);
                this._logger.Debug($"Drop temporary table \"{this._tempIdTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (DbException exception)
            {
                const string exceptionMessage = "Data store failure while loading access permission associations for a requested set of access permission ID's";
                this._logger.Error(exception, exceptionMessage);
                // If the failure happened during creation, or after the drop succeeded, this drop
                // also fails; TryDropTemporaryTable only logs that, so the original exception
                // still propagates.
                TryDropTemporaryTable(databaseStoreService);
                throw new DataStoreException(exceptionMessage, exception);
            }
            catch (Exception exception)
            {
                const string exceptionMessage = "Failure while loading access permission associations for a requested set of access permission ID's";
                this._logger.Error(exception, exceptionMessage);
                TryDropTemporaryTable(databaseStoreService);
                throw;
            }

            return loadedProfileAccessPermissions;
        }

        /// <summary>
        /// Same four steps as LoadAnyByAccessPermissionIds with the async command methods. The
        /// cleanup drop in the catch blocks runs synchronously.
        /// </summary>
        public async Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadAnyByAccessPermissionIdsAsync(IEnumerable<Guid> accessPermissionIds, CancellationToken cancellationToken)
        {
            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            var uniqueAccessPermissionIds = accessPermissionIds?.Distinct().ToArray() ?? Array.Empty<Guid>();
            if (!uniqueAccessPermissionIds.Any())
            {
                return Array.Empty<ProfileAccessPermissionAssociation>();
            }

            IEnumerable<ProfileAccessPermissionAssociation> loadedProfileAccessPermissions;
            try
            {
                var stopwatch = new Stopwatch();

                stopwatch.Start();
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(this.GetCreateTemporaryTableCommand(databaseStoreService), cancellationToken);
                stopwatch.Stop();
                this._logger.Debug($"Tempoary Table Creation took {stopwatch.ElapsedMilliseconds} ms");

                stopwatch.Reset();
                stopwatch.Start();
                var insertAccessPermissionIdsIntoTemporaryTableCommand = this.GetInsertAccessPermissionIdsIntoTemporaryTableCommand(databaseStoreService, uniqueAccessPermissionIds);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertAccessPermissionIdsIntoTemporaryTableCommand, cancellationToken);
                stopwatch.Stop();
                this._logger.Debug($"Inject {uniqueAccessPermissionIds.Length} IDs into table \"{this._tempIdTableName}\" took {stopwatch.ElapsedMilliseconds} ms");

                stopwatch.Reset();
                stopwatch.Start();
                var accessPermissionLoadCommand = this.GetAccessPermissionsLoadCommand(databaseStoreService);
                var accessPermissionsLoadingService = databaseStoreService.GetEntitiesProviderService<ProfileAccessPermissionAssociation>();
                loadedProfileAccessPermissions = (await accessPermissionsLoadingService.GetAsync(accessPermissionLoadCommand, cancellationToken)).ToList();
                stopwatch.Stop();
                this._logger.Debug($"Receiving {loadedProfileAccessPermissions.Count()} IDs took {stopwatch.ElapsedMilliseconds} ms");

                stopwatch.Restart();
                var dropTemporaryTableCommand = this.GetDropTemporaryTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryTableCommand, cancellationToken);
                this._logger.Debug($"Drop temporary table \"{this._tempIdTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (DbException exception)
            {
                const string exceptionMessage = "Data store failure while loading access permission associations for a requested set of access permission ID's";
                this._logger.Error(exception, exceptionMessage);
                TryDropTemporaryTable(databaseStoreService);
                throw new DataStoreException(exceptionMessage, exception);
            }
            catch (Exception exception)
            {
                const string exceptionMessage = "Failure while loading access permission associations for a requested set of access permission ID's";
                this._logger.Error(exception, exceptionMessage);
                TryDropTemporaryTable(databaseStoreService);
                throw;
            }

            return loadedProfileAccessPermissions;
        }

        /// <summary>
        /// For a table named #T, the text is "CREATE TABLE [#T] ([AccessPermissionId]
        /// uniqueIdentifier NOT NULL); ALTER TABLE [#T] ADD CONSTRAINT
        /// [PK_TemporaryAccessPermissionIdTable_&lt;32 hex digits&gt;] PRIMARY KEY
        /// ([AccessPermissionId] ASC);". SQL Server makes temp table names session-unique but not
        /// constraint names, so a new Guid is used on each call.
        /// </summary>
        private IDbCommand GetCreateTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandTextBuilder = new StringBuilder();
            commandTextBuilder.Append($"CREATE TABLE [{this._tempIdTableName}]");
            commandTextBuilder.Append($" ([{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}] uniqueIdentifier NOT NULL);");
            commandTextBuilder.Append($" ALTER TABLE [{this._tempIdTableName}] ADD CONSTRAINT [PK_{nameof(TemporaryAccessPermissionIdTable)}_{Guid.NewGuid():N}] PRIMARY KEY ([{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}] ASC);");

            var commandText = commandTextBuilder.ToString();
            var accessPermissionAssociationLoadCommand = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
            dataStoreService.AssignTransactionOrConnection(accessPermissionAssociationLoadCommand);
            return accessPermissionAssociationLoadCommand;
        }

        /// <summary>
        /// Best-effort cleanup: any exception from the drop is logged and swallowed, so it never
        /// replaces the exception the caller is handling.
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
        /// Instead of AssignTransactionOrConnection, this sets both the store's connection and its
        /// transaction directly on the command.
        /// </summary>
        private IDbCommand GetDropTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandTextBuilder = new StringBuilder();
            commandTextBuilder.Append($"DROP TABLE [{this._tempIdTableName}];");

            var commandText = commandTextBuilder.ToString();
            var accessPermissionAssociationLoadCommand = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
            accessPermissionAssociationLoadCommand.Connection = dataStoreService.GetDbConnection();
            accessPermissionAssociationLoadCommand.Transaction = dataStoreService.GetDbTransaction();
            return accessPermissionAssociationLoadCommand;
        }

        private IDbCommand GetInsertAccessPermissionIdsIntoTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService, Guid[] accessPermissionIds)
        {
            var commandTextBuilder = new StringBuilder();
            commandTextBuilder.Append($"INSERT INTO [{this._tempIdTableName}] ([{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}])");

            var parameters = new List<IDbDataParameter>();
            var parameterCounter = 0;

            // The first SELECT gets only a space; every later one is joined with UNION ALL, which
            // keeps all rows, and the rows are already unique.
            var prefix = " ";
            foreach (var accessPermissionId in accessPermissionIds)
            {
                string parameterName = $"@{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}{parameterCounter++}";
                var dataParameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, accessPermissionId, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
                parameters.Add(dataParameter);

                commandTextBuilder.Append($"{prefix} SELECT {parameterName}");
                prefix = " UNION ALL ";
            }

            var commandTextBuilderBase = commandTextBuilder.ToString();
            var accessPermissionAssociationLoadCommand = dataStoreService.GetDbCommandCreationService().Create(commandTextBuilderBase, CommandType.Text);

            foreach (var parameter in parameters)
            {
                // Parameters are added only after the command exists, because the creation service
                // receives just the text and command type.
                accessPermissionAssociationLoadCommand.Parameters?.Add(parameter);
            }

            dataStoreService.AssignTransactionOrConnection(accessPermissionAssociationLoadCommand);
            return accessPermissionAssociationLoadCommand;
        }

        /// <summary>
        /// The INNER JOIN returns one row for each matching association, so an ID with no
        /// association yields no row and an ID linked to two profiles yields two rows. COALESCE
        /// turns a NULL flag into bit 0. The aliases are the ProfileAccessPermissionAssociation
        /// property names taken with nameof.
        /// </summary>
        private IDbCommand GetAccessPermissionsLoadCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandTextBuilder = new StringBuilder();
            commandTextBuilder.Append("SELECT");
            commandTextBuilder.Append($"  TMPTBL.{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}                             AS {nameof(ProfileAccessPermissionAssociation.AccessPermissionId)}");
            commandTextBuilder.Append($", PAPA.{nameof(ProfileAccessPermissionAssociation.ProfileId)}                                      AS {nameof(ProfileAccessPermissionAssociation.ProfileId)}");
            commandTextBuilder.Append($", COALESCE(PAPA.{nameof(ProfileAccessPermissionAssociation.AccessPermissionFlag)}, cast(0 as BIT)) AS {nameof(ProfileAccessPermissionAssociation.AccessPermissionFlag)}");
            commandTextBuilder.Append($" FROM {this._tempIdTableName} AS TMPTBL");
            commandTextBuilder.Append($" INNER JOIN [ProfileAccessPermissionAssociation] as PAPA");
            commandTextBuilder.Append($" ON    PAPA.{nameof(ProfileAccessPermissionAssociation.AccessPermissionId)} = TMPTBL.{nameof(TemporaryAccessPermissionIdTable.AccessPermissionId)}");

            var commandText = commandTextBuilder.ToString();
            var accessPermissionAssociationLoadCommand = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
            dataStoreService.AssignTransactionOrConnection(accessPermissionAssociationLoadCommand);
            return accessPermissionAssociationLoadCommand;
        }

        /// <summary>
        /// Never instantiated; it serves only as a source of column names through nameof.
        /// </summary>
        private class TemporaryAccessPermissionIdTable
        {
            public Guid AccessPermissionId { get; set; }
        }
    }
}
