/*
 * Deletes a single DataExchangeConfigurationPreset row by its Guid id. The synchronous and
 * asynchronous entry points each reject Guid.Empty before touching the data store, obtain a
 * started database data store, and build a delete command filtered on Id. They execute it and
 * demand that exactly one row was removed. Other exceptions are logged with the preset id and
 * rethrown.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.DataExchangeManagement
{
    internal class DataExchangeConfigurationPresetDeleteDataAccessService : IDeleteDataExchangeConfigurationPresetDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        public DataExchangeConfigurationPresetDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void DeleteDataExchangeConfigurationPreset(Guid presetId)
        {
            // Guid.Empty is rejected before any data store work, so an empty id never reaches the
            // database.
            if (presetId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(presetId));
            }

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var cmd = GetDeleteDataExchangeConfigurationPresetCommand(dataStoreService, presetId);
                var rowsAffected = dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(cmd);

                // Zero rows (no preset with that id) and more than one row are both reported as
                // the same DataStoreException.
                if (rowsAffected != 1)
                {
                    throw new DataStoreException("DataExchangeConfigurationPreset could not be deleted");
                }
            }
            catch (Exception exc) when (exc.GetType() != typeof(DataStoreException))
            {
                _logger.Error(exc, $"Failure while deleting DataExchangeConfigurationPreset with ID \"{presetId}\".");

                throw;
            }
        }

        public async Task DeleteDataExchangeConfigurationPresetAsync(Guid presetId, CancellationToken cancellationToken)
        {
            if (presetId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(presetId));
            }

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var cmd = GetDeleteDataExchangeConfigurationPresetCommand(dataStoreService, presetId);
                var rowsAffected = await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(cmd, cancellationToken);

                if (rowsAffected != 1)
                {
                    throw new DataStoreException("DataExchangeConfigurationPreset could not be deleted");
                }
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while deleting DataExchangeConfigurationPreset with ID \"{presetId}\" async.");

                throw;
            }
        }

        /// <summary>
        /// Builds a DELETE restricted to the given Id. The checks are repeated because this static
        /// helper can be called without the public methods' guards.
        /// </summary>
        private static IDbCommand GetDeleteDataExchangeConfigurationPresetCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid presetId)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (presetId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(presetId));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<DataExchangeConfigurationPreset>();
            var selectCommand = dataManipulationService
                .WhereColumnValue(s => s.Id, presetId)
                .GetDeleteCommand(databaseStoreService);

            return selectCommand;
        }
    }
}
