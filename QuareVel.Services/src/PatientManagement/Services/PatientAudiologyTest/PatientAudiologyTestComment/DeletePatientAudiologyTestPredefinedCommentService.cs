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
    /// <seealso cref="IDeletePatientAudiologyTestPredefinedCommentService" />
    internal class DeletePatientAudiologyTestPredefinedCommentService : IDeletePatientAudiologyTestPredefinedCommentService
    {
        #region Fields

        /// <summary>
        /// Created from the log factory in the constructor, so it is never null once construction
        /// succeeds.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IDeletePatientAudiologyTestPredefinedCommentDataAccessService _deletePatientAudiologyTestPredefinedCommentDataAccessService;

        #endregion



        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeletePatientAudiologyTestPredefinedCommentService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="deletePatientAudiologyTestPredefinedCommentDataAccessService">
        ///     The delete patient audiology test predefined comment data access service.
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
        ///     <paramref name="deletePatientAudiologyTestPredefinedCommentDataAccessService" />
        ///     is null.
        /// </exception>
        public DeletePatientAudiologyTestPredefinedCommentService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IDeletePatientAudiologyTestPredefinedCommentDataAccessService deletePatientAudiologyTestPredefinedCommentDataAccessService)
        {
            // The factory is checked on its own because it is not stored; only the logger it
            // creates is kept.
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _deletePatientAudiologyTestPredefinedCommentDataAccessService = deletePatientAudiologyTestPredefinedCommentDataAccessService ?? throw new ArgumentNullException(nameof(deletePatientAudiologyTestPredefinedCommentDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion



        #region IDeletePatientAudiologyTestPredefinedCommentService Members

        /// <summary>
        ///     Executes the method of the service.
        /// </summary>
        /// <param name="audiologyTestInformationId">The audiology test information ID.</param>
        /// <returns>
        ///     Indicates whether the operation was successful or not. And in case of an error a message to present to the user
        ///     could be returned.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="audiologyTestInformationId" /> is empty GUID.</exception>
        public (bool, Guid?) DeletePatientAudiologyTestPredefinedComment(Guid audiologyTestInformationId)
        {
            // An empty ID is rejected before any data-store session is opened, so nothing needs
            // rolling back. This case throws instead of returning a message id.
            if (audiologyTestInformationId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));

            // Predefined comments are in the patient-and-tests store, the same store as free-text
            // comments.
            var storeService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                // The transaction starts inside the try block, so a failure while starting it also
                // reaches the rollback handlers.
                storeService.StartTransaction();

                _deletePatientAudiologyTestPredefinedCommentDataAccessService.DeletePatientAudiologyTestPredefinedComment(audiologyTestInformationId);

                // If the commit throws, the catch blocks roll back and no success result is
                // returned.
                storeService.Commit();

                return (true, null);
            }

            catch (DataStoreException)
            {
                // Data-store failures become a failed result carrying a user message id. Nothing
                // is logged on this path.
                storeService.Rollback();

                return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
            }

            catch (Exception ex)
            {
                // Any other failure is rolled back, logged with the ID and rethrown with `throw;`,
                // which keeps the original stack trace.
                storeService.Rollback();

                _logger.Error(ex, $"Failure while deleting patient audiology test predefined comments with patient ID: {audiologyTestInformationId}.");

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
        public async Task<(bool, Guid?)> DeletePatientAudiologyTestPredefinedCommentAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken)
        {
            // This has the same rules as the synchronous method. Cancellation is honoured only by
            // the data-access call. An OperationCanceledException is rolled back, logged and
            // rethrown by the general handler.
            if (audiologyTestInformationId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction();

                // The call is awaited inside the try block, so faults from the task reach the
                // handlers below.
                await _deletePatientAudiologyTestPredefinedCommentDataAccessService.DeletePatientAudiologyTestPredefinedCommentAsync(audiologyTestInformationId, cancellationToken);

                databaseStoreService.Commit();

                return (true, null);
            }

            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
            }

            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, $"Failure while deleting patient audiology test predefined comments with patient ID: {audiologyTestInformationId} (async).");

                throw;
            }
        }

        #endregion

    }
}
