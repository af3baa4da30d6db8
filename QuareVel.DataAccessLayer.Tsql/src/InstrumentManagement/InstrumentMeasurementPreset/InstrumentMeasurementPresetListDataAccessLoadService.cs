/*
 * Loads instrument measurement presets, either all of them or only those of one preset type. Both
 * methods get a started database store and build a select command through
 * GetLoadInstrumentMeasurementPresetsCommand. They hand that command to the store's entities
 * provider, which turns the result into preset model instances. The sync and async paths differ
 * only in calling Get or GetAsync, and both log and rethrow any exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentMeasurementPreset
{
    using Model = QuareVel.InstrumentManagement.Model;
    /// <inheritdoc cref="ILoadInstrumentMeasurementPresetListDataAccessService" />
    internal class InstrumentMeasurementPresetListDataAccessLoadService : ILoadInstrumentMeasurementPresetListDataAccessService
    {
        /// <summary>
        /// Created in the constructor under Constants.LoggerName and written to only when a load
        /// fails.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Asked for a started database store on every load call.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentMeasurementPresetListDataAccessLoadService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The logger service.</param>
        /// <param name="dataStoreFactoryService">The DataStore factory service.</param>
        /// <exception cref="System.ArgumentNullException">
        /// logFactoryService
        /// or
        /// dataStoreFactoryService
        /// </exception>
        public InstrumentMeasurementPresetListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // Only the logger made from this factory is kept. The factory is null-checked before
            // Create is called on it.
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public IEnumerable<Model.InstrumentMeasurementPreset> LoadInstrumentMeasurementPresets(Guid? presetTypeId)
        {
            // presetTypeId is not validated. A null value means no type filter, and a non-null
            // value becomes a filter in the command builder.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                var getAllPresetsCommand = GetLoadInstrumentMeasurementPresetsCommand(databaseStoreService, presetTypeId);

                // The entities provider executes the select command and maps the resulting rows to
                // InstrumentMeasurementPreset instances.
                var entities = databaseStoreService.GetEntitiesProviderService<Model.InstrumentMeasurementPreset>();
                var dpoaePresets = entities.Get(getAllPresetsCommand);

                return dpoaePresets;
            }
            catch (Exception ex)
            {
                // The message says all presets even when the load was filtered by presetTypeId.
                _logger.Error(ex, "Failure while loading all InstrumentMeasurementPresets.");
                throw;
            }
        }

        /// <inheritdoc />
        public async  Task<IEnumerable<Model.InstrumentMeasurementPreset>> LoadInstrumentMeasurementPresetsAsync(Guid? presetTypeId, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                var getAllPresetsCommand = GetLoadInstrumentMeasurementPresetsCommand(databaseStoreService, presetTypeId);

                var entities = databaseStoreService.GetEntitiesProviderService<Model.InstrumentMeasurementPreset>();
                // The cancellation token is passed to GetAsync, and the awaited result is returned
                // as is.
                var dpoaePresets = await entities.GetAsync(getAllPresetsCommand, cancellationToken);

                return dpoaePresets;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading all InstrumentMeasurementPresets async.");
                throw;
            }
        }

        /// <summary>
        /// Gets the load InstrumentMeasurementPresets DB command ADO command.
        /// </summary>
        /// <param name="databaseStoreService">The database store service.</param>
        /// <param name="presetTypeId">The preset type identifier.</param>
        /// <returns>The load DB command.</returns>
        /// <exception cref="System.ArgumentNullException">databaseStoreService</exception>
        private IDbCommand GetLoadInstrumentMeasurementPresetsCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid? presetTypeId)
        {
            if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));

            // Asks the store for the data manipulation service of the preset model; the select is
            // built from the chain started here.
            var instrumentMeasurementPresetDataProvider = databaseStoreService.GetDataManipulationService<Model.InstrumentMeasurementPreset>();
            // UseAllColumns makes the select return every mapped column, so each loaded preset is
            // fully populated.
            var columnServices = instrumentMeasurementPresetDataProvider.UseAllColumns();

            // For example, a null presetTypeId leaves the chain unfiltered and selects every
            // preset. A value adds a condition so that only rows whose PresetTypeId equals it are
            // returned.
            if (presetTypeId != null)
            {
                // The chain is reassigned because WhereColumnValue returns the filtered builder,
                // and the select below must be built from that builder.
                columnServices = columnServices.WhereColumnValue(p => p.PresetTypeId, presetTypeId);
            }
            
            // The select command is built from whichever chain results, filtered or not, against
            // the same store that will execute it.
            var getAllPresetsCommand = columnServices.GetSelectCommand(databaseStoreService);

            return getAllPresetsCommand;
        }
    }
}
