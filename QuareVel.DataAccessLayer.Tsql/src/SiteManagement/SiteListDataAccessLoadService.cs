/*
 * Loads Site entities from a T-SQL store, either all sites (optionally only those whose Inactive
 * value is null) or the sites for a given set of ids. For ids, it creates a '#' local temporary
 * table, inserts the distinct ids in parameterized batches of at most 50, joins that table to the
 * Site table to read full rows, then drops the table. On any failure it logs, attempts the drop,
 * and rethrows. Each public call gets a started store from the factory, and every command built
 * here is passed to that store's AssignTransactionOrConnection, so create, insert, join and drop
 * share one session, which a local temporary table needs to stay visible.
 */
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.SiteManagement.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.DataStore.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;

namespace QuareVel.DataAccessLayer.Tsql.SiteManagement
{
    internal class SiteListDataAccessLoadService : ILoadSiteListDataAccessService
    {
        private static class TemporaryIdTable { public static Guid? Id { get; set; } }

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The '#' prefix makes this a T-SQL local temporary table; hyphens in the GUID are
        /// replaced with underscores to keep the name a plain identifier. The name is fixed once
        /// per instance and reused by the create, insert, join and drop commands.
        /// </summary>
        private readonly string _temporaryTableName = "#TMPSITELOID_" + Guid.NewGuid().ToString().Replace("-", "_");

        /// <summary>
        /// Throws ArgumentNullException for either null argument; the logger is created from the
        /// factory under Constants.LoggerName.
        /// </summary>
        public SiteListDataAccessLoadService(ILogFactoryService logFactoryService,
                                             IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService is null) { throw new ArgumentNullException(nameof(logFactoryService)); }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Builds one select over all Site columns and hands it to the store's entity provider;
        /// failures are logged and rethrown with `throw;`, which keeps the original stack trace.
        /// </summary>
        public IEnumerable<Site> LoadSites(bool loadActiveSitesOnly)
        {
            // Obtained outside the try, so a failure while starting the store is not logged here.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var loadCommand = this.GetLoadSitesCommand(databaseStoreService, loadActiveSitesOnly);
                var service = databaseStoreService.GetEntitiesProviderService<Site>();

                var siteList = service.Get(loadCommand);
                return siteList;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading all sites.");
                throw;
            }
        }
        /// <summary>
        /// Async counterpart of LoadSites; the cancellation token reaches only the GetAsync call.
        /// </summary>
        public async Task<IEnumerable<Site>> LoadSitesAsync(bool loadActiveSitesOnly, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var loadCommand = this.GetLoadSitesCommand(databaseStoreService, loadActiveSitesOnly);
                var service = databaseStoreService.GetEntitiesProviderService<Site>();

                var siteList = await service.GetAsync(loadCommand, cancellationToken);
                return siteList;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading all sites async.");
                throw;
            }
        }
        /// <summary>
        /// Precondition: siteIds is not null (Distinct throws ArgumentNullException) and holds at
        /// least one id, otherwise ArgumentOutOfRangeException. The inner join drops ids with no
        /// matching site, so the result can be shorter than the input.
        /// </summary>
        public IEnumerable<Site> Load(IEnumerable<Guid> siteIds)
        {
            var idList = siteIds.Distinct().ToArray();

            if (!idList.Any()) { throw new ArgumentOutOfRangeException(nameof(siteIds)); }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            IEnumerable<Site> sites;

            try
            {
                databaseStoreService.GetDbCommandExecutionService()
                                    .ExecuteNonQuery(this.GetCreateTemporaryIdTableCommand(databaseStoreService));

                // Each insert carries at most 50 parameters. With 120 ids, processedIds goes 0,
                // 50, 100, 120; the fourth Skip(120) yields an empty chunk and ends the loop.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkIds = idList.Skip(processedIds)
                                         .Take(chunkSize)
                                         .ToList();

                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        // The table has a primary key on Id, so the ids in siteIds are made
                        // distinct above.
                        var insertIdsCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);

                        // The insert runs through ExecuteScalar and its return value is ignored;
                        // only the side effect of filling the table matters.
                        databaseStoreService.GetDbCommandExecutionService()
                                            .ExecuteScalar(insertIdsCommand);

                        processedIds += chunkIds.Count;
                    }
                }

                var loadCommand = this.GetSiteLoadCommand(databaseStoreService);
                var service = databaseStoreService.GetEntitiesProviderService<Site>();

                // ToList reads all rows before the drop runs, so no enumeration of the result
                // depends on the temporary table afterwards.
                sites = service.Get(loadCommand).ToList();

                // The drop runs here on success. If any earlier step throws, the catch block
                // drops the table.
                var dropTableCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);

                databaseStoreService.GetDbCommandExecutionService()
                                    .ExecuteNonQuery(dropTableCommand);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading sites by ID.");
                // TryDropTemporaryIdTable catches and logs its own errors, so the exception
                // rethrown below is always the original one. If CREATE TABLE itself failed, this
                // drop also fails and only adds a log entry.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return sites;
        }
        /// <summary>
        /// Same steps as Load, with the token passed to every command. The cleanup drop in the
        /// catch block is synchronous and takes no token.
        /// </summary>
        public async Task<IEnumerable<Site>> LoadAsync(IEnumerable<Guid> siteIds, CancellationToken cancellationToken)
        {
            var idList = siteIds.Distinct().ToArray();

            if (!idList.Any()) { throw new ArgumentOutOfRangeException(nameof(siteIds)); }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            IEnumerable<Site> sites;

            try
            {
                await databaseStoreService.GetDbCommandExecutionService()
                                          .ExecuteNonQueryAsync(this.GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkIds = idList.Skip(processedIds)
                                         .Take(chunkSize)
                                         .ToList();

                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var insertIdsCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);

                        _ = await databaseStoreService.GetDbCommandExecutionService()
                                                      .ExecuteScalarAsync(insertIdsCommand, cancellationToken);

                        processedIds += chunkIds.Count;
                    }
                }

                var loadCommand = this.GetSiteLoadCommand(databaseStoreService);
                var service = databaseStoreService.GetEntitiesProviderService<Site>();

                sites = (await service.GetAsync(loadCommand, cancellationToken)).ToList();

                var dropTableCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);

                await databaseStoreService.GetDbCommandExecutionService()
                                          .ExecuteNonQueryAsync(dropTableCommand, cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading sites by ID.");
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return sites;
        }

        /// <summary>
        /// With loadActiveSitesOnly false, the command selects every Site row; with true, it adds a
        /// filter that matches rows whose Inactive value is null.
        /// </summary>
        private IDbCommand GetLoadSitesCommand(IProvideDatabaseDataStoreService databaseStoreService, bool loadActiveSitesOnly)
        {
            if (databaseStoreService is null) { throw new ArgumentNullException(nameof(databaseStoreService)); }

            var manipulationService = databaseStoreService.GetDataManipulationService<Site>()
                                                      .UseAllColumns();

            if (loadActiveSitesOnly)
            {
                manipulationService = manipulationService.WhereColumnValue(s => s.Inactive, null);
            }

            var command = manipulationService.GetSelectCommand(databaseStoreService);
            return command;
        }

        /// <summary>
        /// Sends two statements as one batch: CREATE TABLE with a non-null uniqueidentifier Id
        /// column, then ALTER TABLE adding a primary key on Id. The constraint name ends with a
        /// fresh GUID in "N" format (32 hex digits, no hyphens), so it differs on every call. The
        /// primary key is why the ids must be distinct before insertion.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandBuilder = new StringBuilder();

            commandBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
            commandBuilder.Append($" [{nameof(Site.Id)}] uniqueIdentifier NOT NULL);");
            commandBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(Site.Id)} ASC)");

            var command = commandBuilder.ToString();

            var dbCommand = dataStoreService.GetDbCommandCreationService()
                                            .Create(command);

            dataStoreService.AssignTransactionOrConnection(dbCommand);
            return dbCommand;
        }
        /// <summary>
        /// Best-effort cleanup used only on error paths: any exception from the drop is logged with
        /// the table name and swallowed.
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
            var commandBuilder = new StringBuilder();

            commandBuilder.Append($"DROP TABLE {_temporaryTableName};");

            var command = commandBuilder.ToString();

            var dbCommand = dataStoreService.GetDbCommandCreationService()
                                            .Create(command);

            dataStoreService.AssignTransactionOrConnection(dbCommand);
            return dbCommand;
        }
        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
        {
            var commandBuilder = new StringBuilder();

            commandBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(Site.Id)}])");

            var parameters = new List<IDbDataParameter>();
            var i = 0;

            // The first SELECT follows a plain space; every later one is joined with UNION ALL.
            var separator = " ";

            foreach (var id in ids)
            {
                var parameterName = $"@{nameof(Site.Id)}{i++}";

                var parameter = dataStoreService.GetDbCommandParameterService()
                                                .Create(parameterName, 
                                                        id, 
                                                        false,
                                                        DatabaseColumnType.UniqueIdentifier,
                                                        size: null);
                parameters.Add(parameter);

                commandBuilder.Append($"{separator} SELECT {parameterName}");
                separator = " UNION ALL ";
            }

            var command = commandBuilder.ToString();

            var dbCommand = dataStoreService.GetDbCommandCreationService()
                                            .Create(command);

            foreach (var parameter in parameters) { dbCommand.Parameters?.Add(parameter); }

            dataStoreService.AssignTransactionOrConnection(dbCommand);
            return dbCommand;
        }
        /// <summary>
        /// Joins the temporary id table to [Site] under alias PAT, with column names prefixed by
        /// that alias. The inner join returns only sites whose Id was inserted, and with no ORDER
        /// BY the row order is not fixed.
        /// </summary>
        private IDbCommand GetSiteLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            var selectAlias = "PAT";

            var columnsText = databaseStoreService.GetDataManipulationService<Site>().UseAllColumns().GetColumnNames(selectAlias);

            var commandBuilder = new StringBuilder();

            commandBuilder.Append("SELECT ");
            commandBuilder.Append($" {columnsText}");
            commandBuilder.Append($" FROM {_temporaryTableName} as TMPIDS");
            commandBuilder.Append($" INNER JOIN [{nameof(Site)}] as {selectAlias}");
            commandBuilder.Append($" ON {selectAlias}.{nameof(Site.Id)} = TMPIDS.{nameof(Site.Id)}");

            var command = commandBuilder.ToString();

            var dbCommand = databaseStoreService.GetDbCommandCreationService()
                                                .Create(command);

            databaseStoreService.AssignTransactionOrConnection(dbCommand);
            return dbCommand;
        }
    }
}
