/*
 * Reads DataExchangeConfigurationPreset rows, either all of them or the one matching a given id,
 * each in a synchronous and an asynchronous form. Every method obtains a started database data
 * store and builds a select over all mapped columns with
 * GetLoadDataExchangeConfigurationPresetsCommand. It then materialises entities through the
 * store's entities provider. The single-id variants add an Id filter and reduce the result to its
 * first element or null. Failures after the store is obtained are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.DataExchangeManagement
{
    internal class DataExchangeConfigurationPresetListDataAccessLoadService : ILoadDataExchangeConfigurationPresetListDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        public DataExchangeConfigurationPresetListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public IEnumerable<DataExchangeConfigurationPreset> LoadDataExchangeConfigurationPresets()
        {
            // The data store is obtained outside the try block, so failures here are not logged by
            // this method.
            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var selectCommand = GetLoadDataExchangeConfigurationPresetsCommand(dataStoreService);
                IProvideEntitiesService<DataExchangeConfigurationPreset> dataAccessHelperService = dataStoreService.GetEntitiesProviderService<DataExchangeConfigurationPreset>();

                // With no id filter, the result holds whatever rows the table contains.
                var savedDataExchangeConfigurationPresets = dataAccessHelperService.Get(selectCommand);
                return savedDataExchangeConfigurationPresets;
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Failure while loading all DataExchangeConfigurationPresets.");

                throw;
            }
        }

        public async Task<IEnumerable<DataExchangeConfigurationPreset>> LoadDataExchangeConfigurationPresetsAsync(CancellationToken cancellationToken)
        {
            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var selectCommand = GetLoadDataExchangeConfigurationPresetsCommand(dataStoreService);
                IProvideEntitiesService<DataExchangeConfigurationPreset> dataAccessHelperService = dataStoreService.GetEntitiesProviderService<DataExchangeConfigurationPreset>();

                var savedDataExchangeConfigurationPresets = await dataAccessHelperService.GetAsync(selectCommand, cancellationToken);
                return savedDataExchangeConfigurationPresets;
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Failure while loading all DataExchangeConfigurationPresets async.");

                throw;
            }
        }

        /// <summary>
        /// Returns null when no row matches; if several rows matched, only the first is returned.
        /// Guid.Empty is not rejected here and is used as the filter value like any other id.
        /// </summary>
        public DataExchangeConfigurationPreset? LoadDataExchangeConfigurationPresetById(Guid dataExchangePresetId)
        {
            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var selectCommand = GetLoadDataExchangeConfigurationPresetsCommand(dataStoreService, dataExchangePresetId);
                IProvideEntitiesService<DataExchangeConfigurationPreset> dataAccessHelperService = dataStoreService.GetEntitiesProviderService<DataExchangeConfigurationPreset>();

                // FirstOrDefault yields null for an empty result instead of throwing.
                var savedDataExchangeConfigurationPreset = dataAccessHelperService.Get(selectCommand).FirstOrDefault();
                return savedDataExchangeConfigurationPreset;
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while loading all DataExchangeConfigurationPresets by ID \"{dataExchangePresetId}\".");

                throw;
            }
        }

        public async Task<DataExchangeConfigurationPreset?> LoadDataExchangeConfigurationPresetByIdAsync(Guid dataExchangePresetId,
            CancellationToken cancellationToken)
        {
            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var selectCommand = GetLoadDataExchangeConfigurationPresetsCommand(dataStoreService, dataExchangePresetId);
                IProvideEntitiesService<DataExchangeConfigurationPreset> dataAccessHelperService = dataStoreService.GetEntitiesProviderService<DataExchangeConfigurationPreset>();

                // The parentheses make the await finish before FirstOrDefault runs on the
                // materialised sequence.
                var savedDataExchangeConfigurationPreset = (await dataAccessHelperService.GetAsync(selectCommand, cancellationToken)).FirstOrDefault();
                return savedDataExchangeConfigurationPreset;
            }
            catch (Exception exc)
            {
                _logger.Error(exc, $"Failure while loading all DataExchangeConfigurationPresets by ID \"{dataExchangePresetId}\" (async).");

                throw;
            }
        }

        /// <summary>
        /// With a null id the select has no filter and covers every row; with a value, an Id filter
        /// is requested on the query.
        /// </summary>
        private IDbCommand GetLoadDataExchangeConfigurationPresetsCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid? dataExchangePresetId = null)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<DataExchangeConfigurationPreset>();
            var dataManipulationQuery = dataManipulationService.UseAllColumns();
            if (dataExchangePresetId.HasValue)
            {
                // The builder's return value is not captured here; the query object itself is used
                // for GetSelectCommand below.
                dataManipulationQuery.WhereColumnValue(p => p.Id, dataExchangePresetId);
            }

            var selectCommand = dataManipulationQuery.GetSelectCommand(databaseStoreService);

            return selectCommand;
        }
    }
}
