/*
 * Updates an existing DataExchangeConfigurationPreset using optimistic concurrency keyed on its
 * Modified timestamp. Both entry points remember the preset's current Modified value and then
 * stamp a new one from the clock. They build an update that matches on Id plus the remembered
 * timestamp and execute it. ThrowExceptionIfUpdateFailed turns the affected-row count into the
 * outcome. A zero count is passed to the concurrency detection service, which decides whether
 * another writer changed the row or the row is missing. Store-specific exceptions raised by that
 * check are kept out of the generic logging catch.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.DataExchangeManagement
{
    internal class DataExchangeConfigurationPresetChangeDataAccessService : IChangeDataExchangeConfigurationPresetDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Consulted only when an update touched no rows, to tell a concurrency conflict from a
        /// missing record.
        /// </summary>
        private readonly IProvideUniqueEntityConcurrencyDetectionService<DataExchangeConfigurationPreset> _concurrencyCheckService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        public DataExchangeConfigurationPresetChangeDataAccessService(
            ILogFactoryService logFactoryService, 
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideUniqueEntityConcurrencyDetectionService<DataExchangeConfigurationPreset> concurrencyCheckService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void ChangeDataExchangeConfigurationPreset(DataExchangeConfigurationPreset preset)
        {
            if (preset == null)
            {
                throw new ArgumentNullException(nameof(preset));
            }

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // The Modified value the caller loaded is kept as the concurrency token. For
                // example, a preset loaded with Modified = T1 matches only while the stored row
                // still has T1. If another writer has since set T2, zero rows are affected.
                var concurrencyCheckDate = preset.Modified;
                // The preset is changed before the update runs, so after a failed update it still
                // holds the new Modified value.
                preset.Modified = _dateTimeInformationService.Now;

                var cmd = GetUpdateDataExchangeConfigurationPresetCommand(dataStoreService, preset, concurrencyCheckDate);
                var rowsAffected = dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(cmd);

                // Turns 0 rows, or more than 1 row, into exceptions.
                ThrowExceptionIfUpdateFailed(preset, rowsAffected, concurrencyCheckDate);
            }
            catch (Exception exc) when (exc.GetType() != typeof(DataStoreException) && exc.GetType() != typeof(DataStoreConcurrencyException))
            {
                _logger.Error(exc, "Failure while storing DataExchangeConfigurationPreset.");

                throw;
            }
        }

        public async Task ChangeDataExchangeConfigurationPresetAsync(DataExchangeConfigurationPreset preset, CancellationToken cancellationToken)
        {
            if (preset == null)
            {
                throw new ArgumentNullException(nameof(preset));
            }

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var concurrencyCheckDate = preset.Modified;
                preset.Modified = _dateTimeInformationService.Now;

                var cmd = GetUpdateDataExchangeConfigurationPresetCommand(dataStoreService, preset, concurrencyCheckDate);
                var rowsAffected = await dataStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(cmd, cancellationToken);

                // Same row-count evaluation as the synchronous path, run after the awaited
                // execution.
                ThrowExceptionIfUpdateFailed(preset, rowsAffected, concurrencyCheckDate);
            }
            catch (Exception exc) when (exc.GetType() != typeof(DataStoreException) && exc.GetType() != typeof(DataStoreConcurrencyException))
            {
                _logger.Error(exc, "Failure while storing DataExchangeConfigurationPreset async.");

                throw;
            }
        }

        /// <summary>
        /// Builds the update from all mapped columns except Id and Created, so the key and the
        /// creation time are never rewritten. Both Id and the remembered Modified value must match
        /// for a row to be updated.
        /// </summary>
        private static IDbCommand GetUpdateDataExchangeConfigurationPresetCommand(IProvideDatabaseDataStoreService databaseStoreService, DataExchangeConfigurationPreset preset, DateTime concurrencyCheckDate)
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
            var insertCommand = dataManipulationService
                .UseAllColumns()
                .IgnoreColumn(s => s.Id)
                .IgnoreColumn(u => u.Created)
                .WhereColumnValue(u => u.Id, preset.Id)
                .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, preset);

            return insertCommand;
        }

        /// <summary>
        /// Rules: a negative count is rejected as out of range, and a count of 1 returns normally.
        /// For a count of 0, the concurrency check decides between DataStoreConcurrencyException
        /// and DataStoreException. That exception is logged and then thrown.
        /// </summary>
        private void ThrowExceptionIfUpdateFailed(DataExchangeConfigurationPreset preset, int affectedRecords, DateTime concurrencyCheckDate)
        {
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }

            if (affectedRecords == 0)
            {
                Exception exception;
                // This makes a separate call with the same configurations, after the update has
                // already affected nothing.
                if (_concurrencyCheckService.HasConcurrencyIssue(preset, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
                {
                    exception = new DataStoreConcurrencyException();
                }
                else
                {
                    exception = new DataStoreException("The record that shall be updated doesn't exist.");
                }

                _logger.Error(exception);

                throw exception;
            }

            // This exception is not logged here, and the callers' catch filter lets its exact type
            // through, so it reaches the caller unlogged.
            if (affectedRecords > 1)
            {
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }
    }
}
