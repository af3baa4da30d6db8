/*
 * Deletes predefined comment associations from the patient-and-tests data store, either by
 * association ID or by reference ID, each with a blocking and an awaitable variant. Every method
 * rejects Guid.Empty, gets the store from the factory, starts a transaction without an audit trail
 * session, calls the data access service and commits. The result is a tuple: (true, null) when the
 * commit went through, or (false, delete-failure message id) when a DataStoreException occurred
 * and was rolled back. Any other exception is rolled back, logged and rethrown, so callers see
 * either a tuple or the original exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;

namespace QuareVel.PredefinedCommentAssociationManagement.Services
{
    /// <summary>
    /// The service <see cref="IDeletePredefinedCommentAssociationService"/>.
    /// </summary>
    internal class DeletePredefinedCommentAssociationService : IDeletePredefinedCommentAssociationService
    {
        #region constructors

        /// <summary>
        /// Constructor - Creates an instance of <see cref="DeletePredefinedCommentAssociationService" />.
        /// </summary>
        /// <param name="logFactoryService">The log factory service</param>
        /// <param name="dataStoreFactoryService">The data store factory service</param>
        /// <param name="deletePredefinedCommentAssociationDataAccessService">The data access layer for deleting patient predefined comment associations</param>
        public DeletePredefinedCommentAssociationService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IDeletePredefinedCommentAssociationDataAccessService deletePredefinedCommentAssociationDataAccessService)
        {
            // The log factory is only needed to create the logger, so it is validated but not
            // stored.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._deletePredefinedCommentAssociationDataAccessService = deletePredefinedCommentAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deletePredefinedCommentAssociationDataAccessService));

            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region membervariables

        /// <summary>
        /// The logger is used only in the general-exception branches; data store failures are
        /// returned as message ids without a log entry.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IDeletePredefinedCommentAssociationDataAccessService _deletePredefinedCommentAssociationDataAccessService;

        #endregion

        #region interface implementations

        #region IDeletePredefinedCommentAssociationService

        /// <inheritdoc cref="IDeletePredefinedCommentAssociationService.Delete" />
        public (bool, Guid?) Delete(Guid predefinedCommentAssociationId)
        {
            // Guid.Empty is rejected with ArgumentOutOfRangeException instead of being passed on
            // as an ID to delete by.
            if (predefinedCommentAssociationId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(predefinedCommentAssociationId));
            }

            // The store is fetched on every call from the DataStorePatientAndTests registration,
            // the same store the add service writes to.
            var databaseStoreService =
                this._dataStoreFactoryService.Get<IProvideDataStoreService>(
                    DependencyRegistrationServices.DataStorePatientAndTests);
            try
            {
                // The transaction has to be started before the data access delete, so that
                // Rollback in either catch branch can undo it.
                databaseStoreService.StartTransaction(auditTrailSession: null);

                this._deletePredefinedCommentAssociationDataAccessService.Delete(predefinedCommentAssociationId: predefinedCommentAssociationId);

                databaseStoreService.Commit();

                // Returned from inside the try, so it is reached only when Commit did not throw.
                return (true, null);
            }
            catch (DataStoreException)
            {
                // The rollback happens before the tuple is built, so a failed delete leaves no
                // partial removal; the second item tells the caller which message to show.
                databaseStoreService.Rollback();

                return (false, PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationDataStoreDeleteFailure);
            }
            catch (Exception ex)
            {
                // Rolled back before logging and rethrowing, so the transaction does not stay open
                // when an unexpected exception leaves the method.
                databaseStoreService.Rollback();

                this._logger.Error(exception: ex, message: $"Failure while deleting patient predefined comment associations with association ID: {predefinedCommentAssociationId}.");
                throw;
            }
        }

        /// <inheritdoc cref="IDeletePredefinedCommentAssociationService.DeleteAsync" />
        public async Task<(bool, Guid?)> DeleteAsync(Guid predefinedCommentAssociationId, CancellationToken cancellationToken)
        {
            // Same validation as Delete; an empty ID throws before any store is resolved or
            // transaction started.
            if (predefinedCommentAssociationId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(predefinedCommentAssociationId));
            }

            var databaseStoreService =
                this._dataStoreFactoryService.Get<IProvideDataStoreService>(
                    DependencyRegistrationServices.DataStorePatientAndTests);
            try
            {
                databaseStoreService.StartTransaction(auditTrailSession: null);

                // The awaited delete must finish before Commit; the token is passed only to the
                // data access call.
                await this._deletePredefinedCommentAssociationDataAccessService.DeleteAsync(predefinedCommentAssociationId: predefinedCommentAssociationId, cancellationToken: cancellationToken);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationDataStoreDeleteFailure);
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                this._logger.Error(exception: ex, message: $"Failure while deleting patient predefined comment associations with association ID: {predefinedCommentAssociationId} (async).");
                throw;
            }
        }

        /// <inheritdoc cref="IDeletePredefinedCommentAssociationService.DeleteByReferenceId" />
        public (bool, Guid?) DeleteByReferenceId(Guid referenceId)
        {
            // This variant deletes by reference ID instead of by association ID, but otherwise
            // runs the same transaction, return and error steps.
            if (referenceId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(referenceId));
            }

            var databaseStoreService =
                this._dataStoreFactoryService.Get<IProvideDataStoreService>(
                    DependencyRegistrationServices.DataStorePatientAndTests);
            try
            {
                databaseStoreService.StartTransaction(auditTrailSession: null);

                // Which associations match the reference ID is decided by the data access service;
                // this method only wraps the call in the transaction.
                this._deletePredefinedCommentAssociationDataAccessService.DeleteByReferenceId(referenceId: referenceId);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationDataStoreDeleteFailure);
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                this._logger.Error(exception: ex, message: $"Failure while deleting patient predefined comment associations by reference ID with reference ID: {referenceId}.");
                throw;
            }
        }

        /// <inheritdoc cref="IDeletePredefinedCommentAssociationService.DeleteByReferenceIdAsync" />
        public async Task<(bool, Guid?)> DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken)
        {
            // Async counterpart of DeleteByReferenceId; an empty reference ID throws before
            // anything is awaited.
            if (referenceId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(referenceId));
            }

            var databaseStoreService =
                this._dataStoreFactoryService.Get<IProvideDataStoreService>(
                    DependencyRegistrationServices.DataStorePatientAndTests);
            try
            {
                databaseStoreService.StartTransaction(auditTrailSession: null);

                // Awaited inside the try, so a DataStoreException thrown by the awaited task is
                // caught by the branch below just as in the blocking variant.
                await this._deletePredefinedCommentAssociationDataAccessService.DeleteByReferenceIdAsync(referenceId: referenceId, cancellationToken: cancellationToken);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationDataStoreDeleteFailure);
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                this._logger.Error(exception: ex, message: $"Failure while deleting patient predefined comment associations by reference ID with reference ID: {referenceId} (async).");
                throw;
            }
        }

        #endregion

        #endregion
    }
}
