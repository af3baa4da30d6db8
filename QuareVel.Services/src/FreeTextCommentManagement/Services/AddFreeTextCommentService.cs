/*
 * Saves one free-text comment to the patient-and-tests data store inside a transaction, in a
 * blocking form and an awaitable form that follow the same steps. Each call gets the store service
 * from the factory, starts a transaction, hands the comment to the data-access service and
 * commits. A DataStoreException is rolled back, logged and turned into an unsuccessful
 * DtoBusinessEntity that carries the add-failure message ID. Any other exception is rolled back,
 * logged and rethrown to the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.Dto;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.FreeTextCommentManagement.Services
{
    /// <summary>
    /// <see cref="IAddFreeTextCommentService"/>
    /// </summary>
    internal class AddFreeTextCommentService: IAddFreeTextCommentService
    {
        #region fields

        /// <summary>
        /// Created in the constructor from the log factory under the shared Constants.LoggerName.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IAddFreeTextCommentDataAccessService _addFreeTextCommentDataAccessService;

        #endregion

        #region constructors and destructors

        public AddFreeTextCommentService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddFreeTextCommentDataAccessService addFreeTextCommentDataAccessService)
        {
            // The log factory is only needed inside the constructor, so it is checked here but not
            // stored; every other dependency throws ArgumentNullException when null.
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addFreeTextCommentDataAccessService = addFreeTextCommentDataAccessService ?? throw new ArgumentNullException(nameof(addFreeTextCommentDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region IAddFreeTextCommentService implementations

        /// <inheritdoc cref="IAddFreeTextCommentService.Add"/>
        public DtoBusinessEntity Add(
            FreeTextComment freeTextComment)
        {
            // Checked before the data store is fetched, so a null comment never opens a
            // transaction.
            if (freeTextComment is null)
            {
                throw new ArgumentNullException(nameof(freeTextComment));
            }

            // The DataStorePatientAndTests ID selects which store's transaction the data-access
            // write runs under.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                // The transaction must be open before the data-access call, so that the insert and
                // the commit form one unit that Rollback can undo.
                databaseStoreService.StartTransaction(null);

                _addFreeTextCommentDataAccessService.Add(freeTextComment);

                databaseStoreService.Commit();
            }
            catch (DataStoreException dataStoreException)
            {
                // Data store failures are handled as an expected outcome: the transaction is
                // undone and the caller gets success false with FreeTextCommentDataStoreAddFailure
                // instead of an exception. The try also encloses StartTransaction and Commit, so a
                // DataStoreException from either of them ends here too.
                databaseStoreService.Rollback();
                _logger.Error(dataStoreException, $"Data store failure while saving free text comment with ID \"{freeTextComment.Id}\".");

                var dataStoreAddFailureMessageInformation = new DtoBusinessEntity(
                    false,
                    FreeTextCommentManagementMessageIds.FreeTextCommentDataStoreAddFailure);

                return dataStoreAddFailureMessageInformation;
            }
            catch (Exception exception)
            {
                // Any other exception is rolled back and logged with the comment ID, then rethrown
                // unchanged. The DataStoreException clause has to come first, or those failures
                // would be rethrown instead of being reported as a result.
                databaseStoreService.Rollback();
                _logger.Error(exception, $"Failure while saving free text comment with ID \"{freeTextComment.Id}\".");
                throw;
            }

            // Reached only after Commit has returned, so success true means the comment was
            // committed.
            return new DtoBusinessEntity(true);
        }

        /// <inheritdoc cref="IAddFreeTextCommentService.AddAsync"/>
        public async Task<DtoBusinessEntity> AddAsync(
            FreeTextComment freeTextComment,
            CancellationToken cancellationToken)
        {
            if (freeTextComment is null)
            {
                throw new ArgumentNullException(nameof(freeTextComment));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction(null);

                // The token goes only to the data-access call. An OperationCanceledException is
                // not a DataStoreException, so cancellation lands in the general catch, which
                // rolls back and rethrows.
                await _addFreeTextCommentDataAccessService.AddAsync(freeTextComment, cancellationToken);

                databaseStoreService.Commit();
            }
            catch (DataStoreException dataStoreException)
            {
                databaseStoreService.Rollback();
                _logger.Error(dataStoreException, $"Data store failure while saving free text comment with ID \"{freeTextComment.Id}\" (async).");

                var dataStoreAddFailureMessageInformation = new DtoBusinessEntity(
                    false,
                    FreeTextCommentManagementMessageIds.FreeTextCommentDataStoreAddFailure);

                return dataStoreAddFailureMessageInformation;
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();
                _logger.Error(exception, $"Failure while saving free text comment with ID \"{freeTextComment.Id}\" (async).");
                throw;
            }

            // As in Add, this is reached only after a successful commit.
            return new DtoBusinessEntity(true);
        }
        #endregion
    }
}
