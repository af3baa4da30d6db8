/*
 * Adds or updates a nursery type inside a data-store transaction, with a blocking and an awaitable
 * form of each. Every method rejects a null nursery type, gets the store registered under
 * DataStoreConfigurations from the factory, calls StartTransaction, hands the object to the add or
 * change data access service and commits. A DataStoreException is rolled back and returned as a
 * DtoBusinessEntity with success false and GeneralDatabaseFailure, and the update methods also map
 * DataStoreConcurrencyException to ConcurrencyFailure. Any other exception is rolled back, logged
 * and rethrown, so callers must handle both a failure DTO and a thrown exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.NurseryTypes;
using QuareVel.PatientManagement.Model;


namespace QuareVel.PatientManagement.Services.NurseryTypes
{
    /// <seealso cref="ISaveNurseryTypeService" />
    internal class SaveNurseryTypeService : ISaveNurseryTypeService
    {
        #region Fields

        /// <summary>
        /// Created from the injected log factory under Constants.LoggerName. It is used only in the
        /// handlers that rethrow.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Supplies a store service at the start of each call. No store is kept between calls.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Used only by the two Add overloads.
        /// </summary>
        private readonly IAddNurseryTypesDataAccessService _addNurseryTypeDataAccessService;
        /// <summary>
        /// Used only by Update and UpdateAsync.
        /// </summary>
        private readonly IChangeNurseryTypeDataAccessService _changeNurseryTypeDataAccessService;

        #endregion



        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="SaveNurseryTypeService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="addNurseryTypeDataAccessService">The add nursery type data access service.</param>
        /// <param name="changeNurseryTypeDataAccessService">The change nursery type data access service.</param>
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
        ///     <paramref name="addNurseryTypeDataAccessService" />
        ///     is null.
        ///     <para>
        ///         or
        ///     </para>
        ///     <paramref name="changeNurseryTypeDataAccessService" />
        ///     is null.
        /// </exception>
        public SaveNurseryTypeService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddNurseryTypesDataAccessService addNurseryTypeDataAccessService,
            IChangeNurseryTypeDataAccessService changeNurseryTypeDataAccessService)
        {
            // The log factory is checked separately because only the logger it creates is kept.
            // Create runs last, so a null for any other argument throws before the factory is
            // used.
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            // The three dependencies are checked in parameter order, so the first null one names
            // the exception.
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addNurseryTypeDataAccessService = addNurseryTypeDataAccessService ?? throw new ArgumentNullException(nameof(addNurseryTypeDataAccessService));
            _changeNurseryTypeDataAccessService = changeNurseryTypeDataAccessService ?? throw new ArgumentNullException(nameof(changeNurseryTypeDataAccessService));

            // The logger is assigned last. All stored references are non-null once the constructor
            // returns.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion



        #region ISaveNurseryTypeService Members

        /// <summary>
        ///     Adds new nursery type.
        /// </summary>
        /// <param name="nurseryType">The <see cref="NurseryType" /> object which will be added.</param>
        /// <returns>A business entity dto.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="nurseryType" /> is null.</exception>
        public DtoBusinessEntity Add(NurseryType nurseryType)
        {
            // The null check comes before any store is fetched, so a null argument opens no
            // transaction and needs no rollback.
            if (nurseryType == null)
                throw new ArgumentNullException(nameof(nurseryType));

            // Get runs outside the try block, so its own failure is neither rolled back nor
            // logged.
            var storeService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // StartTransaction must precede the data access call so that Rollback in the
                // handlers has a transaction to undo.
                storeService.StartTransaction();

                _addNurseryTypeDataAccessService.Add(nurseryType);

                // Commit runs only if Add returned normally. A DataStoreException from Commit is
                // handled like one from Add.
                storeService.Commit();

                return new DtoBusinessEntity(true);
            }

            catch (DataStoreException)
            {
                // The store failure is swallowed after rollback. The caller gets success false and
                // GeneralDatabaseFailure, and nothing is logged.
                storeService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementNurseryTypeMessageIds.GeneralDatabaseFailure);
            }

            catch (Exception ex)
            {
                // If Rollback throws here, its exception escapes in place of ex and the log call
                // is skipped.
                storeService.Rollback();

                _logger.Error(ex, "Failure while adding nursery type.");

                // The bare throw preserves the stack trace of the original exception.
                throw;
            }
        }

        /// <summary>
        ///     Adds new nursery type.
        /// </summary>
        /// <param name="nurseryType">The <see cref="NurseryType" /> object which will be added.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A business entity dto.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="nurseryType" /> is null.</exception>
        public async Task<DtoBusinessEntity> Add(NurseryType nurseryType, CancellationToken cancellationToken)
        {
            // This overload differs from the blocking Add only by its CancellationToken parameter
            // and its Task result.
            if (nurseryType == null)
                throw new ArgumentNullException(nameof(nurseryType));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // The transaction start stays synchronous; only the add is awaited.
                databaseStoreService.StartTransaction();

                // If AddAsync throws OperationCanceledException on cancellation, the general
                // handler rolls back, logs it as an error and rethrows it.
                await _addNurseryTypeDataAccessService.AddAsync(nurseryType, cancellationToken);

                databaseStoreService.Commit();

                return new DtoBusinessEntity(true);
            }

            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementNurseryTypeMessageIds.GeneralDatabaseFailure);
            }

            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while adding nursery type (async).");

                throw;
            }
        }

        /// <summary>
        ///     Updates a nursery type.
        /// </summary>
        /// <param name="nurseryType">The <see cref="NurseryType" /> object which will be updated.</param>
        /// <returns>A business entity dto.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="nurseryType" /> is null.</exception>
        public DtoBusinessEntity Update(NurseryType nurseryType)
        {
            if (nurseryType == null)
                throw new ArgumentNullException(nameof(nurseryType));

            var storeService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                storeService.StartTransaction();

                // Change receives the caller's object as is. Any version or row check lies with
                // the data access service.
                _changeNurseryTypeDataAccessService.Change(nurseryType);

                storeService.Commit();

                return new DtoBusinessEntity(true);
            }

            catch (DataStoreException)
            {
                storeService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementNurseryTypeMessageIds.GeneralDatabaseFailure);
            }

            catch (DataStoreConcurrencyException)
            {
                // A concurrency conflict is rolled back and reported as ConcurrencyFailure instead
                // of GeneralDatabaseFailure. This lets the caller tell a conflicting edit apart
                // from other store errors.
                storeService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementNurseryTypeMessageIds.ConcurrencyFailure);
            }

            catch (Exception ex)
            {
                // Anything other than the two store exceptions ends here: rolled back, logged and
                // rethrown.
                storeService.Rollback();

                _logger.Error(ex, "Failure while updating nursery type.");

                throw;
            }
        }

        /// <summary>
        ///     Updates a nursery type.
        /// </summary>
        /// <param name="nurseryType">The <see cref="NurseryType" /> object which will be updated.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A business entity dto.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="nurseryType" /> is null.</exception>
        public async Task<DtoBusinessEntity> UpdateAsync(NurseryType nurseryType, CancellationToken cancellationToken)
        {
            if (nurseryType == null)
                throw new ArgumentNullException(nameof(nurseryType));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction();

                // As in the blocking Update, the object goes unchanged to the change data access
                // service, now with the cancellation token.
                await _changeNurseryTypeDataAccessService.ChangeAsync(nurseryType, cancellationToken);

                databaseStoreService.Commit();

                return new DtoBusinessEntity(true);
            }

            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementNurseryTypeMessageIds.GeneralDatabaseFailure);
            }

            catch (DataStoreConcurrencyException)
            {
                // Same mapping as the blocking Update: rollback, then success false with
                // ConcurrencyFailure.
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementNurseryTypeMessageIds.ConcurrencyFailure);
            }

            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                // The log text ends in "(async)" so these entries can be told apart from those of
                // the blocking Update.
                _logger.Error(ex, "Failure while updating nursery type (async).");

                throw;
            }
        }

        #endregion
    }
}
