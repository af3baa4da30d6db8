/*
 * Inserts an instrument measurement preset row through the T-SQL data store. Both public methods
 * follow the same path: they reject a null preset, get a started database store from the factory
 * using the T-SQL store configurations, set the timestamps on the preset, build an insert command
 * with GetDbCommand and execute it. The preset is changed in place before the insert runs, so the
 * caller sees the new Created and Modified values even when the insert then fails. Any failure
 * inside the try block is logged and rethrown unchanged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentMeasurementPreset
{
    using InstrumentMeasurementPreset = QuareVel.InstrumentManagement.Model.InstrumentMeasurementPreset;
    /// <summary>
    /// Inserts new measurement presets, stamping Created and Modified before the insert.
    /// </summary>
    internal class InstrumentMeasurementPresetAddDataAccessService : IAddInstrumentMeasurementPresetDataAccessService
    {
        /// <summary>
        /// Created from the log factory under the shared logger name and used here only to record
        /// insert failures.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// All three dependencies are required. The log factory is checked first, so when several
        /// arguments are null, the exception names that one.
        /// </summary>
        public InstrumentMeasurementPresetAddDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void AddInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset)
        {
            if (instrumentMeasurementPreset == null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            // The store is obtained outside the try block, so a failure to get or start it is not
            // logged by this method and passes straight to the caller.
            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                // DateTime.MinValue means Created was never set, so it is filled with the current
                // time. A Created value set by the caller is kept as is.
                instrumentMeasurementPreset.Created = instrumentMeasurementPreset.Created != DateTime.MinValue ? instrumentMeasurementPreset.Created : this._dateTimeInformationService.Now;
                // Modified is always overwritten on insert. It serves as the starting concurrency
                // value that later updates compare against.
                instrumentMeasurementPreset.Modified = this._dateTimeInformationService.Now;
                var insertNewInstrumentMeasurementPresetCommand = GetDbCommand(databaseStoreService, instrumentMeasurementPreset);
                // The affected-row count that ExecuteNonQuery returns is not checked here, so a
                // failed insert surfaces only as an exception.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(insertNewInstrumentMeasurementPresetCommand);
            }
            catch (Exception e)
            {
                this._logger.Error(e, "Failure while storing new InstrumentMeasurementPreset.");
                // A bare throw keeps the original exception and its stack trace, so callers see
                // the store's own exception type rather than a wrapper.
                throw;
            }
        }

        /// <summary>
        /// Same behaviour as the synchronous overload, with the cancellation token passed on to the
        /// insert.
        /// </summary>
        public async Task AddInstrumentMeasurementPresetAsync(InstrumentMeasurementPreset instrumentMeasurementPreset, CancellationToken cancellationToken)
        {
            if (instrumentMeasurementPreset == null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                // Now is read separately for Created and for Modified, so the two values need not
                // be equal when Created was unset.
                instrumentMeasurementPreset.Created = instrumentMeasurementPreset.Created != DateTime.MinValue ? instrumentMeasurementPreset.Created : this._dateTimeInformationService.Now;
                instrumentMeasurementPreset.Modified = this._dateTimeInformationService.Now;
                var insertNewInstrumentMeasurementPresetCommand = GetDbCommand(databaseStoreService, instrumentMeasurementPreset);
                // The token reaches only this execute call; getting the store and building the
                // command run without it.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(insertNewInstrumentMeasurementPresetCommand, cancellationToken);
            }
            catch (Exception e)
            {
                this._logger.Error(e, "Failure while storing new InstrumentMeasurementPreset async.");
                throw;
            }
        }

        /// <summary>
        /// Builds the insert command but does not run it; both overloads execute the returned
        /// command themselves. The column mapping comes from the store's data-manipulation service
        /// for the preset type.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, InstrumentMeasurementPreset instrumentMeasurementPreset)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (instrumentMeasurementPreset == null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            // A data-manipulation service is requested from the store on every call instead of
            // being cached in a field.
            var instrumentMeasurementPresetDataManipulationService = databaseStoreService.GetDataManipulationService<InstrumentMeasurementPreset>();
            // UseAllColumns writes every mapped column, including Id, so the caller must supply
            // the Id.
            var insertCommand = instrumentMeasurementPresetDataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, instrumentMeasurementPreset);
            return insertCommand;
        }
    }
}
