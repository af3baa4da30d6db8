/*
 * Deletes one instrument measurement preset by its ID and treats anything other than exactly one
 * affected row as a failure. Both versions validate the ID, get a started store, build a delete
 * filtered on Id through GetDeleteDpoaePresetCommand, execute it, and throw DataStoreException
 * when the row count is not 1. The sync version's catch filter lets that exact DataStoreException
 * out without logging. The async version's catch has no filter, so it logs every exception,
 * including that one, before rethrowing.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement.InstrumentMeasurementPreset
{
    using Model = QuareVel.InstrumentManagement.Model;
    /// <inheritdoc cref="IDeleteInstrumentMeasurementPresetDataAccessService" />
    internal class InstrumentMeasurementPresetDeleteDataAccessService : IDeleteInstrumentMeasurementPresetDataAccessService
    {
        /// <summary>
        /// Created in the constructor under Constants.LoggerName and used only in the catch blocks.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Asked for a started database store on every delete call.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentMeasurementPresetDeleteDataAccessService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The logger service.</param>
        /// <param name="dataStoreFactoryService">The DataStore factory service.</param>
        /// <exception cref="System.ArgumentNullException">
        /// logFactoryService
        /// or
        /// dataStoreFactoryService
        /// </exception>
        public InstrumentMeasurementPresetDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The factory is checked before use so that a null factory gives ArgumentNullException
            // rather than failing at Create.
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public void DeleteInstrumentMeasurementPreset(Guid instrumentMeasurementPresetId)
        {
            // An empty GUID is rejected before any store is requested or any command is built.
            if (instrumentMeasurementPresetId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(instrumentMeasurementPresetId));

            // Obtained outside the try, so a failure here is not logged by this method.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                var deleteInstrumentMeasurementPresetCommand = GetDeleteDpoaePresetCommand(databaseStoreService, instrumentMeasurementPresetId);

                // Unlike the association deletes, this method keeps the row count so it can verify
                // the outcome.
                var numberOfRowsAffected = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(deleteInstrumentMeasurementPresetCommand);
                
                // For example, an ID with no matching row gives 0, which throws. A count of 2
                // would also throw, but the delete has already run by then, and this code does not
                // reverse it.
                if (numberOfRowsAffected != 1)
                    throw new DataStoreException($"InstrumentMeasurementPreset could not be deleted");
            }
            catch (Exception ex) when (ex.GetType() != typeof(DataStoreException))
            {
                // The filter means only exceptions whose exact type is not DataStoreException are
                // logged, so the count-mismatch exception above propagates unlogged.
                _logger.Error(ex, $"Failure while deleting InstrumentMeasurementPreset with ID \"{instrumentMeasurementPresetId}\".");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task DeleteInstrumentMeasurementPresetAsync(Guid instrumentMeasurementPresetId, CancellationToken cancellationToken)
        {
            if (instrumentMeasurementPresetId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(instrumentMeasurementPresetId));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                var deleteInstrumentMeasurementPresetCommand = GetDeleteDpoaePresetCommand(databaseStoreService, instrumentMeasurementPresetId);

                // The cancellation token is passed only to the command execution.
                var numberOfRowsAffected = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteInstrumentMeasurementPresetCommand, cancellationToken);
                // This check is the same exactly-one-row rule as the sync version.
                if (numberOfRowsAffected != 1)
                    throw new DataStoreException($"InstrumentMeasurementPreset could not be deleted");
            }
            catch (Exception ex)
            {
                // Without a filter, this block logs every failure, the count-mismatch
                // DataStoreException included, and the message is marked as async.
                _logger.Error(ex, $"Failure while deleting InstrumentMeasurementPreset with ID \"{instrumentMeasurementPresetId}\" async.");
                throw;
            }
        }

        /// <summary>
        /// Gets the delete dpoae preset DB command.
        /// </summary>
        /// <param name="databaseStoreService">The data store service.</param>
        /// <param name="instrumentMeasurementPresetId">The instrument measurement preset identifier.</param>
        /// <returns>The instance of the delete command.</returns>
        /// <exception cref="System.ArgumentNullException">databaseStoreService</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">instrumentMeasurementPresetId</exception>
        private static IDbCommand GetDeleteDpoaePresetCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid instrumentMeasurementPresetId)
        {
            // These guards repeat the public methods' checks, so the Guid.Empty one is reachable
            // only from a direct call.
            if (databaseStoreService is null) throw new ArgumentNullException(nameof(databaseStoreService));
            if (instrumentMeasurementPresetId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(instrumentMeasurementPresetId));

            var dpoaePresetDataProvider = databaseStoreService.GetDataManipulationService<Model.InstrumentMeasurementPreset>();
            // The delete is limited to the row whose Id column equals the given ID; the caller
            // then checks the row count to confirm that exactly one matched.
            var deleteInstrumentMeasurementPresetCommand = dpoaePresetDataProvider.WhereColumnValue(s => s.Id, instrumentMeasurementPresetId).GetDeleteCommand(databaseStoreService);

            return deleteInstrumentMeasurementPresetCommand;
        }
    }
}
