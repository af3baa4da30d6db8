using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.InstrumentManagement.Services
{
    /// <summary>
    ///     <para>
    ///     Defines an instance of <see cref="QuareVel.InstrumentManagement.Contracts.Services.IDeleteInstrumentMeasurementPresetService" />.
    ///     </para>
    /// </summary>
    /// <seealso cref="QuareVel.InstrumentManagement.Contracts.Services.IDeleteInstrumentMeasurementPresetService" />
    internal class DeleteInstrumentMeasurementPresetService : IDeleteInstrumentMeasurementPresetService
    {
        #region Fields

        /// <summary>
        ///     Reference to Logger.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        ///     Reference to a service to handle database store factory.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        ///     Reference to a data access service for deleting a InstrumentMeasurementPreset.
        /// </summary>
        private readonly IDeleteInstrumentMeasurementPresetDataAccessService _deleteInstrumentMeasurementPresetDataAccessService;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeleteInstrumentMeasurementPresetService" /> class.
        /// </summary>
        /// <param name="logFactoryService">Used to create <see cref="_logger" />.</param>
        /// <param name="dataStoreFactoryService">Gets set to <see cref="_dataStoreFactoryService" />.</param>
        /// <param name="deleteInstrumentMeasurementPresetDataAccessService">Gets set to <see cref="_deleteInstrumentMeasurementPresetDataAccessService" />.</param>
        /// <exception cref="ArgumentNullException">if argument <paramref name="logFactoryService" /> has the value null.</exception>
        /// <exception cref="ArgumentNullException">if argument <paramref name="dataStoreFactoryService" /> has the value null.</exception>
        /// <exception cref="ArgumentNullException">if argument <paramref name="deleteInstrumentMeasurementPresetDataAccessService" /> has the value null.</exception>
        public DeleteInstrumentMeasurementPresetService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IDeleteInstrumentMeasurementPresetDataAccessService deleteInstrumentMeasurementPresetDataAccessService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _deleteInstrumentMeasurementPresetDataAccessService = deleteInstrumentMeasurementPresetDataAccessService ?? throw new ArgumentNullException(nameof(deleteInstrumentMeasurementPresetDataAccessService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Constructors

        /// <summary>
        ///     <para>
        ///     Deletes a InstrumentMeasurementPreset.
        ///     </para>
        /// </summary>
        /// <param name="instrumentMeasurementPresetId">The ID of InstrumentMeasurementPreset that shall be deleted.</param>
        /// <returns>
        ///     Success flag and an error message (if any).
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="instrumentMeasurementPresetId"/> is invalid (e.g. Null-Guid).</exception>
        /// <exception cref="Exception">Failure during InstrumentMeasurementPreset deletion.</exception>
        public (bool IsSuccess, Guid? ErrorMessageId) DeleteInstrumentMeasurementPreset(Guid instrumentMeasurementPresetId)
        {
            if (instrumentMeasurementPresetId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(instrumentMeasurementPresetId));
            }

            // Unlike the job services, Commit and Rollback are called inline here. A Commit that
            // throws falls through to the catch blocks, which then call Rollback.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction();

                _deleteInstrumentMeasurementPresetDataAccessService.DeleteInstrumentMeasurementPreset(instrumentMeasurementPresetId);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, InstrumentMeasurementPresetMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();

                _logger.Error(exception, $"Failure while deleting InstrumentMeasurementPreset with ID: {instrumentMeasurementPresetId}.");

                throw;
            }
        }

        /// <summary>
        /// <para>
        ///     Deletes a InstrumentMeasurementPreset async.
        ///     </para>
        /// </summary>
        /// <param name="instrumentMeasurementPresetId">The ID of InstrumentMeasurementPreset that shall be deleted.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        ///     Success flag and an error message (if any).
        /// </returns>
        public async Task<(bool IsSuccess, Guid? ErrorMessageId)> DeleteInstrumentMeasurementPresetAsync(Guid instrumentMeasurementPresetId, CancellationToken cancellationToken)
        {
            if (instrumentMeasurementPresetId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(instrumentMeasurementPresetId));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction();

                // A cancelled delete throws into the general catch, so it is rolled back, logged
                // and rethrown rather than returned as a failed result.
                await _deleteInstrumentMeasurementPresetDataAccessService.DeleteInstrumentMeasurementPresetAsync(instrumentMeasurementPresetId, cancellationToken);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, InstrumentMeasurementPresetMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();

                _logger.Error(exception, $"Failure while deleting InstrumentMeasurementPreset with ID: {instrumentMeasurementPresetId} async.");

                throw;
            }
        }
    }
}
