/*
 * Loads instrument-to-user associations for a list of instrument IDs through a SQL Server local
 * temporary table. Each call creates the table with a primary key on its Id column, inserts the
 * IDs in parameterized batches of up to 50, runs a join from those IDs through the association
 * table to active users, and then drops the table. Every command is bound to the connection and
 * transaction that the data store returns, and the session-scoped # table must stay visible there
 * across all of these commands. On failure the drop is retried in the catch blocks, and a failed
 * drop is only logged. Database exceptions are wrapped in DataStoreException, while other
 * exceptions are rethrown as they are.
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
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;
using PATH.Database.Contracts.Model.Schema.Column;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentUserAssociations
{
    internal class InstrumentUserAssociationListDataAccessLoadService : ILoadInstrumentUserAssociationListDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Built once per instance, so all calls on one instance reuse the same table name. The '#'
        /// prefix makes it a session-local temporary table, and hyphens are replaced with
        /// underscores because the name is used unbracketed in SQL.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPIUAPSEL_{Guid.NewGuid().ToString().Replace("-", "_")}";

        public InstrumentUserAssociationListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Serves as a source for the column name "Id" through nameof in the generated SQL.
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid? Id { get; set; }
        }

        /// <summary>
        /// The input is materialized once with ToArray so the chunking below never enumerates it
        /// again. An empty list throws ArgumentOutOfRangeException. A duplicate ID breaks the
        /// temporary table's primary key during insert, which surfaces as a database exception.
        /// </summary>
        public IEnumerable<InstrumentUserAssociation> LoadInstrumentUserAssociationsByInstrumentIds(IEnumerable<Guid> instrumentIds)
        {
            var idList = instrumentIds.ToArray();
            if (!idList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(instrumentIds));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            IEnumerable<InstrumentUserAssociation> instrumentUserAssociations;

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                stopwatch.Start();
                // The table has to exist before the inserts and the join that follow.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(this.GetCreateTemporaryIdTableCommand(databaseStoreService));
                stopwatch.Stop();
                _logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                // Insert IDs
                stopwatch.Start();
                // Each insert command carries at most 50 parameters. Example: 120 IDs produce
                // batches of 50, 50 and 20; the fourth Skip(120) returns an empty list and ends
                // the loop.
                const int chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertIdsIntoTemporaryIdTableCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    // The command is an INSERT, so the scalar result is ignored; only its side
                    // effect matters.
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsIntoTemporaryIdTableCommand);
                    processedIds += chunkIds.Count;
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {idList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                // Load associations based on IDs
                stopwatch.Start();
                // The join reads from the temporary table, so it can run only after every batch
                // has been inserted.
                var instrumentUserAssociationsLoadCommand = this.GetInstrumentUserAssociationsLoadCommand(databaseStoreService);
                var instrumentUserAssociationsLoadService = databaseStoreService.GetEntitiesProviderService<InstrumentUserAssociation>();
                // ToList reads all rows now, before the temporary table is dropped below.
                instrumentUserAssociations = instrumentUserAssociationsLoadService.Get(instrumentUserAssociationsLoadCommand).ToList();
                stopwatch.Stop();
                this._logger.Debug($"Loading {instrumentUserAssociations.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Drop temporary ID table
                stopwatch.Restart();
                var dropTemporaryIdTableCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
                // The drop runs here when every earlier step succeeded. After an exception the
                // catch blocks drop the temporary table.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryIdTableCommand);
                this._logger.Debug($"Load Patient Data: Drop temporary table took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Stop();

                this._logger.Debug($"Loaded instrument users associations in {stopwatch.ElapsedMilliseconds:N0} ms (sync).");
            }
            catch (DbException e)
            {
                this._logger.Error(e, "Failure while loading instrument users associations by IDs (sync).");
                TryDropTemporaryIdTable(databaseStoreService);
                throw new DataStoreException("Failure while loading instrument users associations.", e);
            }
            catch (Exception e)
            {
                this._logger.Error(e, "Failure while loading instrument users associations by IDs (sync).");
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return instrumentUserAssociations;
        }

        /// <summary>
        /// Runs the same steps as the sync method and passes the token to each awaited command. The
        /// cleanup drop in the catch blocks runs synchronously and does not use the token.
        /// </summary>
        public async Task<IEnumerable<InstrumentUserAssociation>> LoadInstrumentUserAssociationsByInstrumentIdsAsync(IEnumerable<Guid> instrumentIds, CancellationToken cancellationToken)
        {
            var idList = instrumentIds.ToArray();
            if (!idList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(instrumentIds));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            IEnumerable<InstrumentUserAssociation> instrumentUserAssociations;

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                stopwatch.Start();
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(this.GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
                stopwatch.Stop();
                _logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                // Insert IDs
                stopwatch.Start();
                const int chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertIdsIntoTemporaryIdTableCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertIdsIntoTemporaryIdTableCommand, cancellationToken);
                    processedIds += chunkIds.Count;
                }
                stopwatch.Stop();
                _logger.Debug($"Insert of {idList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Reset();

                // Load associations based on IDs
                stopwatch.Start();
                var instrumentUserAssociationsLoadCommand = this.GetInstrumentUserAssociationsLoadCommand(databaseStoreService);
                var instrumentUserAssociationsLoadService = databaseStoreService.GetEntitiesProviderService<InstrumentUserAssociation>();
                instrumentUserAssociations = (await instrumentUserAssociationsLoadService.GetAsync(instrumentUserAssociationsLoadCommand, cancellationToken)).ToList();
                stopwatch.Stop();
                this._logger.Debug($"Loading {instrumentUserAssociations.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Drop temporary ID table
                stopwatch.Restart();
                var dropTemporaryIdTableCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryIdTableCommand, cancellationToken);
                this._logger.Debug($"Load Patient Data: Drop temporary table took {stopwatch.ElapsedMilliseconds:N0} ms");
                stopwatch.Stop();

                this._logger.Debug($"Loaded instrument users associations in {stopwatch.ElapsedMilliseconds:N0} ms (sync).");
            }
            catch (DbException e)
            {
                this._logger.Error(e, "Failure while loading instrument users associations by IDs (sync).");
                TryDropTemporaryIdTable(databaseStoreService);
                throw new DataStoreException("Failure while loading instrument users associations.", e);
            }
            catch (Exception e)
            {
                this._logger.Error(e, "Failure while loading instrument users associations by IDs (sync).");
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return instrumentUserAssociations;
        }

        /// <summary>
        /// Selects the temporary table's Id, aliased to the InstrumentId property name, together
        /// with the association's UserId column. The query inner-joins the association table on
        /// InstrumentId and the user table on user Id, keeping only users whose IsActive column is
        /// 1. Instruments with no association or only inactive users produce no rows. Entity table
        /// and column names come from the data-manipulation schemas, while the aliases U, IUA and
        /// TMPIDS are fixed.
        /// </summary>
        private IDbCommand GetInstrumentUserAssociationsLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            var userDmlService = databaseStoreService.GetDataManipulationService<User>();
            var userSchema = userDmlService.GetSchema();
            var userInstrumentAssociationDmlService = databaseStoreService.GetDataManipulationService<InstrumentUserAssociation>();
            var userInstrumentAssociationSchema = userInstrumentAssociationDmlService.GetSchema();
            var userTable = "U";
            var userInstrumentAssociationTable = "IUA";
            var temporaryInstrumentIdsTable = "TMPIDS";
            var builder = new StringBuilder();
            builder.Append("SELECT ");
            builder.Append($"  {temporaryInstrumentIdsTable}.{nameof(TemporaryIdTable.Id)} AS {nameof(InstrumentUserAssociation.InstrumentId)}");
            builder.Append($", {userInstrumentAssociationTable}.{userInstrumentAssociationSchema.GetColumnName(nameof(InstrumentUserAssociation.UserId))}");
            builder.Append($" FROM {this._temporaryTableName} as {temporaryInstrumentIdsTable}");
            builder.Append($" INNER JOIN [{userInstrumentAssociationSchema.Name}] as {userInstrumentAssociationTable}");
            builder.Append($" ON {userInstrumentAssociationTable}.{userInstrumentAssociationSchema.GetColumnName(nameof(InstrumentUserAssociation.InstrumentId))} = {temporaryInstrumentIdsTable}.{nameof(TemporaryIdTable.Id)}");
            builder.Append($" INNER JOIN [{userSchema.Name}] as {userTable}");
            builder.Append(
                $" ON {userTable}.{userSchema.GetColumnName(nameof(User.Id))} = {userInstrumentAssociationTable}.{userInstrumentAssociationSchema.GetColumnName(nameof(InstrumentUserAssociation.UserId))}");

            builder.Append($" WHERE {userTable}.{userSchema.GetColumnName(nameof(User.IsActive))} = 1");
            var sql = builder.ToString();

            var getCommand = databaseStoreService.GetDbCommandCreationService().Create(sql);
            getCommand.Connection = databaseStoreService.GetDbConnection();
            getCommand.Transaction = databaseStoreService.GetDbTransaction();
            return getCommand;
        }

        /// <summary>
        /// Creates the table and adds its primary key in one batch. The constraint name is unique
        /// per call because of the new GUID.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var builder = new StringBuilder();
            builder.Append($"CREATE TABLE {this._temporaryTableName} (");
            builder.Append($" [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL);");
            // The constraint name embeds the per-instance table name and a new GUID per call, so
            // each temporary table gets its own primary key name.
            builder.Append($" ALTER TABLE {this._temporaryTableName} ADD CONSTRAINT [PK_{this._temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");
            var sql = builder.ToString();

            var createTemporaryIdTableCommand = dataStoreService.GetDbCommandCreationService().Create(sql);
            createTemporaryIdTableCommand.Connection = dataStoreService.GetDbConnection();
            createTemporaryIdTableCommand.Transaction = dataStoreService.GetDbTransaction();

            return createTemporaryIdTableCommand;
        }

        /// <summary>
        /// Drop failures are logged and swallowed so they do not replace the exception that is
        /// already propagating.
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

        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var builder = new StringBuilder();
            builder.Append($"DROP TABLE {this._temporaryTableName};");
            var sql = builder.ToString();

            var dropTemporaryIdTableCommand = dataStoreService.GetDbCommandCreationService().Create(sql);
            dropTemporaryIdTableCommand.Connection = dataStoreService.GetDbConnection();
            dropTemporaryIdTableCommand.Transaction = dataStoreService.GetDbTransaction();

            return dropTemporaryIdTableCommand;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
        {
            var builder = new StringBuilder();
            builder.Append($"INSERT INTO {this._temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");

            var parameters = new List<IDbDataParameter>();
            var index = 0;
            var unionAll = " ";
            foreach (var spadDeviceId in ids)
            {
                var spadDeviceIdParameterName = $"@{nameof(TemporaryIdTable.Id)}{index++}";
                // Each ID is passed as a UniqueIdentifier parameter rather than written into the
                // SQL text.
                var spadDeviceIdParameter = dataStoreService.GetDbCommandParameterService().Create(spadDeviceIdParameterName, spadDeviceId, false, DatabaseColumnType.UniqueIdentifier);
                parameters.Add(spadDeviceIdParameter);
                builder.Append($"{unionAll} SELECT {spadDeviceIdParameterName}");
                unionAll = " UNION ALL ";
            }

            var sql = builder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(sql);
            foreach (var parameter in parameters)
            {
                command.Parameters?.Add(parameter);
            }

            // Binding to the store's connection and transaction keeps the insert in the session
            // that created the temporary table.
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }
    }
}
