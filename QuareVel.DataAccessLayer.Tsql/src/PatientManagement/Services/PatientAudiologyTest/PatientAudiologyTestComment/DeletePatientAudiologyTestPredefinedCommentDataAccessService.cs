/*
 * Deletes the predefined comment associations attached to one audiology test, in a synchronous and
 * an asynchronous form. Each public method rejects an empty ID, gets a started store for the
 * patient-and-tests data store, and builds a generated DELETE on PredefinedCommentAssociation
 * filtered by ReferenceId through the private helper. It then runs that command. Failures whose
 * type is anything other than exactly DataStoreException are logged and rethrown, while
 * DataStoreException itself passes through without logging.
 */
namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientAudiologyTest.PatientAudiologyTestComment
{
    using System;
    using System.Data;
    using System.Threading;
    using System.Threading.Tasks;
    using QuareVel.AdoNetCore.Contracts.Services.DataStore;
    using QuareVel.CommentManagement.Model;
    using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest.PatientAudiologyTestComment;
    using QuareVel.DataStore.Contracts.Services;
    using QuareVel.Logger.Contracts.Services;

    /// <summary>
    /// The <see cref="DeletePatientAudiologyTestPredefinedCommentDataAccessService"/> class.
    /// </summary>
    internal class DeletePatientAudiologyTestPredefinedCommentDataAccessService : IDeletePatientAudiologyTestPredefinedCommentDataAccessService
    {
        /// <summary>
        /// The logger service.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The data store factory service.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeletePatientAudiologyTestPredefinedCommentDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">
        /// The <see cref="ILogFactoryService"/> instance.
        /// </param>
        /// <param name="dataStoreFactoryService">
        /// The <see cref="IProvideDataStoreFactoryService"/> instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Is thrown when any of the required parameters is null.
        /// </exception>
        public DeletePatientAudiologyTestPredefinedCommentDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The log factory is used only to create the logger below, so it is not kept.
            ArgumentNullException.ThrowIfNull(logFactoryService);

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/>
        public void DeletePatientAudiologyTestPredefinedComment(Guid audiologyTestInformationId)
        {
            // An empty ID is refused before any store is obtained, so an invalid call starts
            // nothing. The helper repeats this check for its own callers.
            if (audiologyTestInformationId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                IDbCommand deleteCommentCommand = GetDeletePatientAudiologyTestPredefinedCommentCommand(databaseStoreService, audiologyTestInformationId);

                // Removes every PredefinedCommentAssociation row whose ReferenceId equals the ID.
                // The affected-row count is not checked, so finding no matching rows raises no
                // error here.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(deleteCommentCommand);
            }
            catch (Exception exception) when (exception.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreException))
            {
                // The catch filter compares the exact runtime type, so subclasses of
                // DataStoreException are still logged here along with every other exception, and
                // the bare throw keeps the original stack trace.
                _logger.Error(exception, $"Failure while deleting patient audiology test predefined comments with audiology test ID \"{audiologyTestInformationId}\".");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task DeletePatientAudiologyTestPredefinedCommentAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken)
        {
            if (audiologyTestInformationId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                IDbCommand deleteCommentCommand = GetDeletePatientAudiologyTestPredefinedCommentCommand(databaseStoreService, audiologyTestInformationId);

                // The row count returned by the async call is discarded, as in the synchronous
                // method.
                _ = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteCommentCommand, cancellationToken);
            }
            catch (Exception exception) when (exception.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreException))
            {
                // The async message differs from the synchronous one only by its suffix, so log
                // entries show which path failed.
                _logger.Error(exception, $"Failure while deleting patient audiology test predefined comments with audiology test ID \"{audiologyTestInformationId}\" (async).");
                throw;
            }
        }

        /// <summary>
        /// Gets a command to delete a patient audiology test association with it predefined comment.
        /// </summary>
        /// <param name="databaseStoreService">
        /// The database store service.
        /// </param>
        /// <param name="audiologyTestInformationId">
        /// The reference element id.
        /// </param>
        /// <returns>
        /// The delete <see cref="IDbCommand"/> command.
        /// </returns>
        private static IDbCommand GetDeletePatientAudiologyTestPredefinedCommentCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid audiologyTestInformationId)
        {
            ArgumentNullException.ThrowIfNull(databaseStoreService);

            if (audiologyTestInformationId == Guid.Empty)
            {
                // Repeats the caller's check so that the helper never builds a delete filtered on
                // an empty ID.
                throw new ArgumentOutOfRangeException(nameof(audiologyTestInformationId));
            }

            // Only association rows are targeted. WhereColumnValue alone limits the delete to rows
            // whose ReferenceId matches, and GetDeleteCommand builds it against this store.
            var deleteCommentCommand = databaseStoreService.GetDataManipulationService<PredefinedCommentAssociation>()
                .WhereColumnValue(pca => pca.ReferenceId, audiologyTestInformationId)
                .GetDeleteCommand(databaseStoreService);

            return deleteCommentCommand;
        }
    }
}
