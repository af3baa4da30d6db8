/*
 * Inserts a new DataExchangeConfigurationPreset row. The synchronous and asynchronous entry points
 * follow the same steps. Each first obtains a started database data store from the factory, using
 * the shared DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations. It then stamps
 * Created and Modified on the caller's preset from the injected clock, builds an insert command
 * from GetDbCommand and executes it as a non-query. Any failure after the data store has been
 * obtained is logged with this class's logger and rethrown unchanged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.DataExchangeManagement
{
    internal class DataExchangeConfigurationPresetAddDataAccessService : IAddDataExchangeConfigurationPresetDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        public DataExchangeConfigurationPresetAddDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            // The log factory is only used once, to create the logger below, so it is checked here
            // rather than stored.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void AddDataExchangeConfigurationPreset(DataExchangeConfigurationPreset preset)
        {
            if (preset == null)
            {
                throw new ArgumentNullException(nameof(preset));
            }

            // The data store is fetched outside the try block, so a failure while getting or
            // starting it reaches the caller without being logged by this service.
            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // A Created value set by the caller is kept. An untouched DateTime is
                // DateTime.MinValue, so a new preset gets the current time. Modified is always
                // overwritten. Now is read separately for each property, so the two values can
                // differ slightly.
                preset.Created = preset.Created != DateTime.MinValue ? preset.Created : _dateTimeInformationService.Now;
                preset.Modified = _dateTimeInformationService.Now;

                var cmd = GetDbCommand(dataStoreService, preset);
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(cmd);
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Failure while storing new DataExchangeConfigurationPreset.");

                // A bare throw rethrows the original exception with its stack trace, after it has
                // been logged.
                throw;
            }
        }

        public async Task AddDataExchangeConfigurationPresetAsync(DataExchangeConfigurationPreset preset, CancellationToken cancellationToken)
        {
            if (preset == null)
            {
                throw new ArgumentNullException(nameof(preset));
            }

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Same stamping as the synchronous method; the caller's preset object is changed
                // before the insert runs.
                preset.Created = preset.Created != DateTime.MinValue ? preset.Created : _dateTimeInformationService.Now;
                preset.Modified = _dateTimeInformationService.Now;

                var cmd = GetDbCommand(dataStoreService, preset);

                // The token is passed to the execution; a cancellation exception goes through the
                // catch below, so it is logged and rethrown like any other failure.
                await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(cmd, cancellationToken);
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Failure while storing new DataExchangeConfigurationPreset async.");

                throw;
            }
        }

        /// <summary>
        /// UseAllColumns takes every mapped column, including Id, so the insert writes whatever Id
        /// the preset already carries. The null checks repeat the callers' checks because this is a
        /// standalone static helper.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, DataExchangeConfigurationPreset preset)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (preset == null)
            {
                throw new ArgumentNullException(nameof(preset));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<DataExchangeConfigurationPreset>();
            var insertCommand = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, preset);

            return insertCommand;
        }
    }
}
