using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.NurseryTypes;
using QuareVel.PatientManagement.Model;


namespace QuareVel.PatientManagement.Services.NurseryTypes
{
    /// <seealso cref="ILoadNurseryTypeService" />
    internal class LoadNurseryTypeService : ILoadNurseryTypeService
    {
        #region Fields

        /// <summary>
        /// Created from the log factory in the constructor, so it is never null once construction
        /// succeeds.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly ILoadNurseryTypeDataAccessService _loadNurseryTypeDataAccessService;

        #endregion



        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="LoadNurseryTypeService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="loadNurseryTypeDataAccessService">The load nursery type data access service.</param>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="logFactoryService" />
        ///     is null.
        ///     <para>
        ///         or
        ///     </para>
        ///     <paramref name="dataStoreFactoryService" />
        ///     is null.
        ///     <para>
        ///         or
        ///     </para>
        ///     <paramref name="loadNurseryTypeDataAccessService" />
        ///     is null.
        /// </exception>
        public LoadNurseryTypeService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadNurseryTypeDataAccessService loadNurseryTypeDataAccessService)
        {
            // The factory is checked on its own because it is not stored; only the logger it
            // creates is kept.
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadNurseryTypeDataAccessService = loadNurseryTypeDataAccessService ?? throw new ArgumentNullException(nameof(loadNurseryTypeDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion



        #region ILoadNurseryTypeService Members

        /// <summary>
        ///     Loads all nursery types.
        /// </summary>
        /// <param name="isActive">An optional value which determines if only active or passive nursery types will be returned.</param>
        /// <returns> List of all found <see cref="NurseryType" /> objects.</returns>
        public IEnumerable<NurseryType> Load(bool? isActive)
        {
            // A null isActive is passed through unchanged; how it filters is up to the data-access
            // layer.
            var storeService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Even a read opens a session and commits it, so the load runs in the same session
                // pattern as the writes.
                storeService.Start();

                var allNurseryTypes = _loadNurseryTypeDataAccessService.Load(isActive);

                // The result is returned only after the commit succeeds. A failed commit rolls
                // back and throws instead.
                storeService.Commit();

                return allNurseryTypes;
            }

            catch (Exception ex)
            {
                // No data-store exception is turned into a message id here; every failure,
                // including a data-store failure, is logged and rethrown.
                storeService.Rollback();

                _logger.Error(ex, "Failure while loading all nursery types.");

                throw;
            }
        }

        /// <summary>
        ///     Loads all nursery types.
        /// </summary>
        /// <param name="isActive">An optional value which determines if only active or passive nursery types will be returned.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        ///     List of all found <see cref="NurseryType" /> objects.
        /// </returns>
        public async Task<IEnumerable<NurseryType>> LoadAsync(bool? isActive, CancellationToken cancellationToken)
        {
            // This has the same rules as the synchronous Load. Cancellation is honoured only by
            // the data-access call, and an OperationCanceledException is logged and rethrown.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.Start();

                // The call is awaited inside the try block, so faults from the task are rolled
                // back and logged here.
                var allNurseryTypes = await _loadNurseryTypeDataAccessService.LoadAsync(isActive, cancellationToken);

                databaseStoreService.Commit();

                return allNurseryTypes;
            }

            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading all nursery types (asnyc).");

                throw;
            }
        }

        #endregion
    }
}
