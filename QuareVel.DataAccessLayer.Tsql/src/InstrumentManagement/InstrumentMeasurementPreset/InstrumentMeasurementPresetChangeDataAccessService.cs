/*
 * Updates one stored instrument measurement preset using optimistic concurrency. The sync and
 * async public methods follow the same path: they save the preset's current Modified value, stamp
 * Modified with the current time, build an UPDATE filtered by Id and by the saved value, run it,
 * and then check the affected-row count. A count of exactly one is success. Zero rows leads to a
 * query of the concurrency detection service, which tells a concurrent change apart from a record
 * that does not exist, and more than one row raises a DataStoreException. Exceptions whose exact
 * type is neither DataStoreException nor DataStoreConcurrencyException are logged and rethrown
 * unchanged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentMeasurementPreset
{
    using InstrumentMeasurementPreset = QuareVel.InstrumentManagement.Model.InstrumentMeasurementPreset;
    internal class InstrumentMeasurementPresetChangeDataAccessService : IChangeInstrumentMeasurementPresetDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Consulted only after an update touched zero rows, to choose between a concurrency
        /// exception and a missing-record exception.
        /// </summary>
        private readonly IProvideUniqueEntityConcurrencyDetectionService<InstrumentMeasurementPreset> _concurrencyCheckService;
        /// <summary>
        /// Supplies the new Modified value, which is written to the row and becomes the token the
        /// next update of the same preset must match.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        public InstrumentMeasurementPresetChangeDataAccessService(ILogFactoryService logFactoryService, 
            IProvideDataStoreFactoryService dataStoreFactoryService, 
            IProvideUniqueEntityConcurrencyDetectionService<InstrumentMeasurementPreset> concurrencyCheckService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
            this._dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            // The logger is built from the factory rather than stored, so the factory is checked
            // first even though it is not kept as a field.
            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void ChangeInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset)
        {
            if (instrumentMeasurementPreset == null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                // The incoming Modified value is the concurrency token and must be read before the
                // next line overwrites it. Example: the row and the caller both hold 10:00 and now
                // is 10:05, so the UPDATE matches Modified = 10:00 and writes 10:05; if another
                // writer already stored 10:03, no row matches.
                var concurrencyCheckDate = instrumentMeasurementPreset.Modified;
                // The caller's object keeps the new timestamp even when the update later throws.
                instrumentMeasurementPreset.Modified = this._dateTimeInformationService.Now;

                var updateDataCommand = GetUpdateDpoaePresetCommand(databaseStoreService, instrumentMeasurementPreset, concurrencyCheckDate);
                var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(updateDataCommand);
                ThrowExceptionIfUpdateFailed(instrumentMeasurementPreset, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
            {
                this._logger.Error(e, "Failure while storing InstrumentMeasurementPreset.");
                throw;
            }
        }

        public async Task ChangeInstrumentMeasurementPresetAsync(InstrumentMeasurementPreset instrumentMeasurementPreset, CancellationToken cancellationToken)
        {
            if (instrumentMeasurementPreset == null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                var concurrencyCheckDate = instrumentMeasurementPreset.Modified;
                instrumentMeasurementPreset.Modified = this._dateTimeInformationService.Now;

                var updateDataCommand = GetUpdateDpoaePresetCommand(databaseStoreService, instrumentMeasurementPreset, concurrencyCheckDate);
                var affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateDataCommand, cancellationToken);
                ThrowExceptionIfUpdateFailed(instrumentMeasurementPreset, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
            {
                this._logger.Error(e, "Failure while storing InstrumentMeasurementPreset async.");
                throw;
            }
        }

        /// <summary>
        /// Sets every mapped column except Id and Created, so the freshly assigned Modified value
        /// is written. The WHERE clause on both Id and the old Modified value limits the change to
        /// the version the caller last read.
        /// </summary>
        private static IDbCommand GetUpdateDpoaePresetCommand(IProvideDatabaseDataStoreService databaseStoreService, InstrumentMeasurementPreset instrumentMeasurementPreset, DateTime concurrencyCheckDate)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (instrumentMeasurementPreset == null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            var instrumentMeasurementPresetDataManipulationService = databaseStoreService.GetDataManipulationService<InstrumentMeasurementPreset>();
            var getCommand = instrumentMeasurementPresetDataManipulationService.UseAllColumns()
                .IgnoreColumn(s => s.Id)
                .IgnoreColumn(s => s.Created)
                .WhereColumnValue(u => u.Id, instrumentMeasurementPreset.Id)
                .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, instrumentMeasurementPreset);
            return getCommand;
        }

        private void ThrowExceptionIfUpdateFailed(InstrumentMeasurementPreset instrumentMeasurementPreset, int affectedRecords, DateTime concurrencyCheckDate)
        {
            // A negative count from the execution service is rejected outright rather than treated
            // as zero rows.
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }

            if (affectedRecords == 0)
            {
                Exception exception;
                // Zero rows can mean the row changed since it was read or the row is gone; the
                // detection service is given the old token and the store configurations to decide
                // which.
                if (this._concurrencyCheckService.HasConcurrencyIssue(instrumentMeasurementPreset, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
                {
                    exception = new DataStoreConcurrencyException();
                }
                else
                {
                    exception = new DataStoreException("The record that shall be updated doesn't exist.");
                }

                // Logged here because the catch filter in the public methods does not log these
                // two exception types.
                this._logger.Error(exception);
                throw exception;
            }

            if (affectedRecords > 1)
            {
                // Not logged anywhere, since the public methods' catch filter skips
                // DataStoreException.
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }
    }
}
