/*
 * Deletes one nursery type by ID inside a data-store unit of work, in a blocking and an awaitable
 * form. Each call gets the store registered under DataStoreConfigurations from the factory, calls
 * Start, lets the data access service delete the row and then commits. A DataStoreException is
 * rolled back and turned into a failure DtoBusinessEntity carrying GeneralDatabaseFailure. Any
 * other exception is rolled back, logged and rethrown.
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
    /// <seealso cref="IDeleteNurseryTypeService" />
    internal class DeleteNurseryTypeService : IDeleteNurseryTypeService
    {
        #region Fields

        /// <summary>
        /// Created from the injected log factory under Constants.LoggerName. It is written to only
        /// for exceptions that are rethrown, never on the DataStoreException path.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Supplies the store service. Each Delete call asks it for a store instead of keeping one
        /// in a field.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Does the actual removal; this class only wraps that call in Start, Commit and Rollback.
        /// </summary>
        private readonly IDeleteNurseryTypeDataAccessService _deleteNurseryTypeDataAccessService;

        #endregion



        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeleteNurseryTypeService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="deleteNurseryTypeDataAccessService">The delete nursery type data access service.</param>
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
        ///     <paramref name="deleteNurseryTypeDataAccessService" />
        ///     is null.
        /// </exception>
        public DeleteNurseryTypeService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IDeleteNurseryTypeDataAccessService deleteNurseryTypeDataAccessService)
        {
            // The log factory is checked on its own because it is not stored. It is used only at
            // the end to create the logger, so a null for either other argument throws before
            // Create is ever called.
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _deleteNurseryTypeDataAccessService = deleteNurseryTypeDataAccessService ?? throw new ArgumentNullException(nameof(deleteNurseryTypeDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion



        #region IDeleteNurseryTypeService Members

        /// <summary>
        ///     Deletes a nursery type.
        /// </summary>
        /// <param name="nurseryTypeId">The nursery type ID.</param>
        /// <returns>A business entity dto.</returns>
        public DtoBusinessEntity Delete(Guid nurseryTypeId)
        {
            // The store is fetched before the try block, so an exception from Get propagates
            // without Rollback or logging.
            var storeService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                storeService.Start();

                // nurseryTypeId is passed on unchecked, so Guid.Empty is not rejected here.
                _deleteNurseryTypeDataAccessService.Delete(nurseryTypeId);

                // Commit runs only after the delete has returned. A DataStoreException thrown by
                // Commit itself also reaches the handler below, so Rollback then follows a failed
                // Commit.
                storeService.Commit();

                return new DtoBusinessEntity(true);
            }

            catch (DataStoreException)
            {
                // Store failures are neither logged nor rethrown. The caller only sees success
                // false plus the GeneralDatabaseFailure message ID.
                storeService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementNurseryTypeMessageIds.GeneralDatabaseFailure);
            }

            catch (Exception ex)
            {
                // If Rollback itself throws, that exception replaces ex and the log call below is
                // skipped.
                storeService.Rollback();

                _logger.Error(ex, $"Failure while deleting nursery type with ID \"{nurseryTypeId}\".");

                // The bare throw keeps the original stack trace of ex.
                throw;
            }
        }

        /// <summary>
        ///     Deletes a nursery type.
        /// </summary>
        /// <param name="nurseryTypeId">The nursery type ID.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A business entity dto.</returns>
        public async Task<DtoBusinessEntity> DeleteAsync(Guid nurseryTypeId, CancellationToken cancellationToken)
        {
            // Start and Commit stay synchronous; only the data access call is awaited.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.Start();

                // If the data access call throws OperationCanceledException after the token is
                // cancelled, the general handler rolls back, logs it as an error and rethrows it.
                await _deleteNurseryTypeDataAccessService.DeleteAsync(nurseryTypeId, cancellationToken);

                databaseStoreService.Commit();

                return new DtoBusinessEntity(true);
            }

            catch (DataStoreException )
            {
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementNurseryTypeMessageIds.GeneralDatabaseFailure);
            }

            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, $"Failure while deleting nursery type with ID \"{nurseryTypeId}\" (async).");

                throw;
            }
        }

        #endregion
    }
}
