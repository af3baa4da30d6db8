/*
 * Inserts a predefined tag as a new row, through a blocking Add and an AddAsync that share
 * GetDbCommand. Each call gets a started database store from the factory using the shared T-SQL
 * configurations. It then stamps the tag's Created and Modified times from the injected clock,
 * builds an insert over all mapped columns and executes it. Tags whose Id is Guid.Empty are
 * skipped without writing anything. Errors raised after the store is obtained are logged with the
 * tag ID and rethrown, so callers still see the original exception.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTags;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Model;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.TagManagement.PredefinedTags
{
    internal class AddPredefinedTagDataAccessService : IAddPredefinedTagDataAccessService
    {
        /// <summary>
        /// Created once in the constructor from the log factory under the shared logger name, and
        /// used only in the catch blocks.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Clock source for the timestamps, so tag times come from this injected service rather
        /// than directly from DateTime.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// Creates a new instance of the <see cref="AddPredefinedTagDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">A log factory service.</param>
        /// <param name="dataStoreFactoryService">A store factory service.</param>
        /// <param name="dateTimeInformationService">A service that provides date and time information.</param>
        /// <exception cref="ArgumentNullException">Thrown when parameter <paramref name="logFactoryService"/> is null.</exception>
        /// <exception cref="ArgumentNullException">Thrown when parameter <paramref name="dataStoreFactoryService"/> is null.</exception>
        /// <exception cref="ArgumentNullException">Thrown when parameter <paramref name="dateTimeInformationService"/> is null.</exception>
        public AddPredefinedTagDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDateTimeInformation dateTimeInformationService)
        {
            // The discard only validates the factory; it is used once below to build the logger
            // and is not kept.
            _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/>
        public void Add(PredefinedTag tag)
        {
            // Obtained outside the try, so a failure here reaches the caller without the logging
            // done below.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // An empty ID ends the call quietly: no row is inserted, no timestamps change and
                // no exception reaches the caller.
                if (tag.Id == Guid.Empty)
                {
                    return;
                }

                // The tag is updated in place, so the caller sees the stored times afterward. A
                // Created value other than DateTime.MinValue is kept, so a tag created earlier
                // keeps that time; a fresh tag gets the current time.
                tag.Created = tag.Created != DateTime.MinValue ? tag.Created : _dateTimeInformationService.Now;
                // Modified is always overwritten with the current time, even when Created is
                // preserved.
                tag.Modified = _dateTimeInformationService.Now;
                var command = GetDbCommand(databaseStoreService, tag);
                // The affected-row count is not checked; only an exception signals failure.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while adding tag with ID \"{tag.Id}\" (sync).");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task AddAsync(PredefinedTag tag, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                if (tag.Id == Guid.Empty)
                {
                    return;
                }

                tag.Created = tag.Created != DateTime.MinValue ? tag.Created : _dateTimeInformationService.Now;
                tag.Modified = _dateTimeInformationService.Now;
                var command = GetDbCommand(databaseStoreService, tag);
                // The token is passed only to execution, so command building cannot be cancelled.
                // A cancellation surfaces as an exception that is logged and rethrown.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while adding tag with ID \"{tag.Id}\" (async).");
                throw;
            }
        }

        /// <summary>
        /// Builds the database command.
        /// </summary>
        /// <param name="databaseStoreService">A data store service.</param>
        /// <param name="tag">A predefined tag.</param>
        /// <returns>A database command.</returns>
        /// <exception cref="ArgumentNullException">Thrown when parameter <paramref name="databaseStoreService"/> is null.</exception>
        /// <exception cref="ArgumentNullException">Thrown when parameter <paramref name="tag"/> is null.</exception>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, PredefinedTag tag)
        {
            // These guards matter only for direct calls; Add and AddAsync already hold a store and
            // have read tag.Id before reaching here.
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (tag == null)
            {
                throw new ArgumentNullException(nameof(tag));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<PredefinedTag>();
            // UseAllColumns makes the insert cover every mapped column of PredefinedTag, so the
            // timestamps set by the callers are written with the rest.
            var command = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, tag);
            return command;
        }
    }
}
