using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest.PatientAudiologyTestComment;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest.PatientAudiologyTestComment;

namespace QuareVel.PatientManagement.Services.PatientAudiologyTest.PatientAudiologyTestComment
{
    /// <seealso cref="IDeletePatientAudiologyTestFreeTextCommentService" />
    internal class DeletePatientAudiologyTestFreeTextCommentService : IDeletePatientAudiologyTestFreeTextCommentService
    {
        #region Fields

        /// <summary>
        /// Created from the log factory in the constructor, so it is never null once construction
        /// succeeds.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IDeletePatientAudiologyTestFreeTextCommentDataAccessService _deletePatientAudiologyTestFreeTextCommentDataAccessService;

        #endregion



        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeletePatientAudiologyTestFreeTextCommentService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="deletePatientAudiologyTestFreeTextCommentDataAccessService">
        ///     The delete patient audiology test free text comment data access service.
        /// </param>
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
        ///     <paramref name="deletePatientAudiologyTestFreeTextCommentDataAccessService" />
        ///     is null.
        /// </exception>
        public DeletePatientAudiologyTestFreeTextCommentService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IDeletePatientAudiologyTestFreeTextCommentDataAccessService deletePatientAudiologyTestFreeTextCommentDataAccessService)
        {
            // The factory is checked on its own because it is not stored; only the logger it
            // creates is kept.
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _deletePatientAudiologyTestFreeTextCommentDataAccessService = deletePatientAudiologyTestFreeTextCommentDataAccessService ?? throw new ArgumentNullException(nameof(deletePatientAudiologyTestFreeTextCommentDataAccessService));

            // Every service in this module logs under the same shared logger name.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion



        #region IDeletePatientAudiologyTestFreeTextCommentService Members

        /// <summary>
        ///     Executes the method of the service.
        /// </summary>
        /// <param name="audiologyTestInformationId">The audiology test information ID.</param>
        /// <returns>
        ///     Indicates whether the operation was successful or not. And in case of an error a message to present to the user
        ///     could be returned.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="audiologyTestInformationId" /> is empty GUID.</exception>
        public (bool, Guid?) DeletePatientAudiologyTestFreeTextComment(Guid audiologyTestInformationId)
        {
            // An empty ID is rejected before any data-store session is opened, so nothing needs
            // rolling back. This case throws instead of returning a message id.
            if (audiologyTestInformationId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));

            // Comments live in the patient-and-tests store, not the configurations store that the
            // nursery type services use.
            var storeService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                // The transaction starts inside the try block, so a failure while starting it also
                // reaches the rollback handlers.
                storeService.StartTransaction();

                _deletePatientAudiologyTestFreeTextCommentDataAccessService.DeletePatientAudiologyTestFreeTextComment(audiologyTestInformationId);

                // Commit is the last step that can fail. If it throws, the catch blocks below roll
                // back and no success result is returned.
                storeService.Commit();

                return (true, null);
            }

            catch (DataStoreException)
            {
                // Data-store failures become a failed result carrying a user message id instead of
                // an exception. Nothing is logged on this path.
                storeService.Rollback();

                return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
            }

            catch (Exception ex)
            {
                // Any other failure is rolled back, logged with the ID and rethrown with `throw;`,
                // which keeps the original stack trace.
                storeService.Rollback();

                _logger.Error(ex, $"Failure while deleting patient audiology test free text comments with patient ID: {audiologyTestInformationId}.");

                throw;
            }
        }

        /// <summary>
        ///     Executes the method of the service.
        /// </summary>
        /// <param name="audiologyTestInformationId">The audiology test information ID.</param>
        /// <returns>
        ///     Indicates whether the operation was successful or not. And in case of an error a message to present to the user
        ///     could be returned.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="audiologyTestInformationId" /> is empty GUID.</exception>
        public async Task<(bool, Guid?)> DeletePatientAudiologyTestFreeTextCommentAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken)
        {
            // This has the same rules as the synchronous method. Cancellation is honoured only by
            // the data-access call. An OperationCanceledException falls into the general handler,
            // so it is rolled back, logged and rethrown.
            if (audiologyTestInformationId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction();

                // The call is awaited inside the try block, so faults from the task reach the
                // handlers below. Without the await they would escape them.
                await _deletePatientAudiologyTestFreeTextCommentDataAccessService.DeletePatientAudiologyTestFreeTextCommentAsync(audiologyTestInformationId, cancellationToken);

                databaseStoreService.Commit();

                return (true, null);
            }

            catch (DataStoreException)
            {
                // This returns the same message id as the synchronous path, so callers can treat
                // both paths alike.
                databaseStoreService.Rollback();

                return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
            }

            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, $"Failure while deleting patient audiology test free text comments with patient ID: {audiologyTestInformationId} (async).");

                throw;
            }
        }

        #endregion
    }
}
