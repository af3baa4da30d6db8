/*
 * Adds or updates a single instrument measurement preset, each inside one data store transaction.
 * Every method rejects a null preset, gets a data store service from the factory, starts a
 * transaction, calls the add or change data access service, and commits. Data store failures are
 * rolled back and returned as (false, errorId), with the id taken from
 * InstrumentMeasurementPresetMessageIds rather than thrown. Other exceptions are rolled back,
 * logged and rethrown. Success returns (true, null).
 */
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.InstrumentManagement.Services
{
    /// <summary>
    /// Keeps no data store service in a field; each public method asks the factory for one on every
    /// call.
    /// </summary>
    [ExcludeFromCodeCoverage] // proxy service usage only (net48 has no Justification property)
    class SaveInstrumentMeasurementPresetService : ISaveInstrumentMeasurementPresetService
    {
        /// <summary>
        /// Reference to the logger.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Reference to the database store factory service.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Reference to the add instrument measurement preset data access service.
        /// </summary>
        private readonly IAddInstrumentMeasurementPresetDataAccessService _addInstrumentMeasurementPresetDataAccessService;

        /// <summary>
        /// Reference to the change instrument measurement preset data access service.
        /// </summary>
        private readonly IChangeInstrumentMeasurementPresetDataAccessService _changeInstrumentMeasurementPresetDataAccessService;

        /// <summary>
        /// Creates a new instance of the <see cref="SaveInstrumentMeasurementPresetService"/> service.
        /// </summary>
        /// <param name="logFactoryService">
        /// Log factory service.
        /// </param>
        /// <param name="dataStoreFactoryService">
        /// Reference to the database store factory service.
        /// </param>
        /// <param name="addInstrumentMeasurementPresetDataAccessService">
        /// Data access service to add instrument measurement presets.
        /// </param>
        /// <param name="changeInstrumentMeasurementPresetDataAccessService">
        /// Data access service to change instrument measurement presets.
        /// </param>
        public SaveInstrumentMeasurementPresetService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddInstrumentMeasurementPresetDataAccessService addInstrumentMeasurementPresetDataAccessService,
            IChangeInstrumentMeasurementPresetDataAccessService changeInstrumentMeasurementPresetDataAccessService)
        {
            // The log factory is checked explicitly because it is only used at the end to create
            // the logger; the other dependencies are null-checked as they are assigned.
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addInstrumentMeasurementPresetDataAccessService = addInstrumentMeasurementPresetDataAccessService ?? throw new ArgumentNullException(nameof(addInstrumentMeasurementPresetDataAccessService));
            _changeInstrumentMeasurementPresetDataAccessService = changeInstrumentMeasurementPresetDataAccessService ?? throw new ArgumentNullException(nameof(changeInstrumentMeasurementPresetDataAccessService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/>
        public (bool success, Guid? errorId) AddInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset)
        {
            // A null preset throws before the factory is called, so no transaction is started for
            // it.
            if (instrumentMeasurementPreset is null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // The transaction must start before the data access call so that the add and the
                // Commit belong to it; Rollback in each catch undoes it.
                databaseStoreService.StartTransaction(auditTrailSession: null);
                _addInstrumentMeasurementPresetDataAccessService.AddInstrumentMeasurementPreset(instrumentMeasurementPreset);
                databaseStoreService.Commit();
                // Success is signalled by a null error id alongside true.
                return (true, null);
            }
            catch (DataStoreException)
            {
                // Data store errors are not logged here; they are reported only through
                // GeneralDatabaseFailure in the returned tuple.
                databaseStoreService.Rollback();
                return (false, InstrumentMeasurementPresetMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                // log unhandled exception
                databaseStoreService.Rollback();
                // Rollback runs before logging, and the bare throw keeps the original stack trace
                // for the caller.
                this._logger.Error(e, $"Failure while adding InstrumentMeasurementPreset.");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<(bool success, Guid? errorId)> AddInstrumentMeasurementPresetAsync(
            InstrumentMeasurementPreset instrumentMeasurementPreset,
            CancellationToken cancellationToken)
        {
            if (instrumentMeasurementPreset is null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction(auditTrailSession: null);
                // The token is passed only to the data access call; StartTransaction and Commit
                // take none. An OperationCanceledException falls into the general catch, so it is
                // rolled back, logged and rethrown.
                await _addInstrumentMeasurementPresetDataAccessService.AddInstrumentMeasurementPresetAsync(instrumentMeasurementPreset, cancellationToken);
                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, InstrumentMeasurementPresetMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                // log unhandled exception
                databaseStoreService.Rollback();
                this._logger.Error(e, $"Failure while adding InstrumentMeasurementPreset async.");
                throw;
            }
        }

        /// <inheritdoc/>
        public (bool success, Guid? errorId) UpdateInstrumentMeasurementPreset(InstrumentMeasurementPreset instrumentMeasurementPreset)
        {
            if (instrumentMeasurementPreset is null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction(auditTrailSession: null);
                // Failures from this call map to the catches below: GeneralDatabaseFailure,
                // ConcurrencyFailure, or a logged rethrow.
                _changeInstrumentMeasurementPresetDataAccessService.ChangeInstrumentMeasurementPreset(instrumentMeasurementPreset);
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, InstrumentMeasurementPresetMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                // A DataStoreConcurrencyException is reported as ConcurrencyFailure instead of
                // GeneralDatabaseFailure, which lets callers tell a conflicting change from other
                // database errors. The add methods have no such case.
                databaseStoreService.Rollback();
                return (false, InstrumentMeasurementPresetMessageIds.ConcurrencyFailure);
            }
            catch (Exception e)
            {
                // log unhandled exception
                databaseStoreService.Rollback();
                this._logger.Error(e, $"Failure while updating DPOAEInstrumentMeasurementPreset.");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<(bool success, Guid? errorId)> UpdateInstrumentMeasurementPresetAsync(
            InstrumentMeasurementPreset instrumentMeasurementPreset,
            CancellationToken cancellationToken)
        {
            if (instrumentMeasurementPreset is null)
            {
                throw new ArgumentNullException(nameof(instrumentMeasurementPreset));
            }

            var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction(auditTrailSession: null);
                // Uses the same transaction pattern and outcome tuples as the sync update, with
                // the token passed only to this call.
                await _changeInstrumentMeasurementPresetDataAccessService.ChangeInstrumentMeasurementPresetAsync(instrumentMeasurementPreset, cancellationToken);
                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, InstrumentMeasurementPresetMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                databaseStoreService.Rollback();
                return (false, InstrumentMeasurementPresetMessageIds.ConcurrencyFailure);
            }
            catch (Exception e)
            {
                // log unhandled exception
                databaseStoreService.Rollback();
                this._logger.Error(e, $"Failure while updating InstrumentMeasurementPreset async.");
                throw;
            }
        }
    }
}
