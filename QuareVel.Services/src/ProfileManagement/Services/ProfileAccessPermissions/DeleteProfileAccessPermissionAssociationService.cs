/*
 * Deletes one profile access-permission association inside its own data-store transaction, in a
 * blocking and an awaitable form. Each call rejects a null association, gets the data-store
 * service from the factory, starts a transaction, delegates the delete to the data-access service
 * and commits. A data-store exception becomes a failure tuple carrying the general database
 * failure message id. Any other exception is logged with the association's ids and rethrown, and
 * both failure paths roll back first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Services.ProfileAccessPermissions
{
    /// <summary>
    /// Defines the <see cref="DeleteProfileAccessPermissionAssociationService" />.
    /// </summary>
    internal class DeleteProfileAccessPermissionAssociationService : IDeleteProfileAccessPermissionAssociationService
    {
        #region Fields

        /// <summary>
        /// Defines the _logger.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Defines the _dataStoreFactoryService.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Defines the _deleteProfileAccessPermissionAssociationDataAccessService.
        /// </summary>
        private readonly IDeleteProfileAccessPermissionAssociationDataAccessService
            _deleteProfileAccessPermissionAssociationDataAccessService;

        #endregion

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteProfileAccessPermissionAssociationService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The logFactoryService<see cref="ILogFactoryService"/>.</param>
        /// <param name="dataStoreFactoryService">The dataStoreFactoryService<see cref="IProvideDataStoreFactoryService"/>.</param>
        /// <param name="deleteProfileAccessPermissionAssociationDataAccessService">The deleteProfileAccessPermissionAssociationDataAccessService<see cref="IDeleteProfileAccessPermissionAssociationDataAccessService"/>.</param>
        public DeleteProfileAccessPermissionAssociationService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IDeleteProfileAccessPermissionAssociationDataAccessService deleteProfileAccessPermissionAssociationDataAccessService)
        {
            // The log factory is used only to create the logger and is not kept as a field.
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            this._deleteProfileAccessPermissionAssociationDataAccessService = deleteProfileAccessPermissionAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deleteProfileAccessPermissionAssociationDataAccessService));
            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Members

        /// <summary>
        /// The DeleteProfileAccessPermissionAssociation.
        /// </summary>
        /// <param name="association">The association<see cref="ProfileAccessPermissionAssociation"/>.</param>
        /// <returns>The <see cref="(bool, Guid?)"/>.</returns>
        public (bool, Guid?) DeleteProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association)
        {
            if (association is null)
            {
                throw new ArgumentNullException(nameof(association));
            }

            // A data-store service is obtained per call, and its transaction spans only this
            // single delete.
            var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction();

                this._deleteProfileAccessPermissionAssociationDataAccessService.DeleteProfileAccessPermissionAssociation(association);

                // Commit is inside the try block, so an exception thrown while committing reaches
                // the same catch blocks and is followed by a rollback.
                databaseStoreService.Commit();

                // Success is reported as true with no message id.
                return (true, null);
            }
            catch (DataStoreException)
            {
                // Data-store failures are neither logged nor rethrown here; the caller learns of
                // them only through the false flag and the message id.
                databaseStoreService.Rollback();

                return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                databaseStoreService.Rollback();
                // The message names both ids of the association so the affected row can be
                // identified; the original exception is then rethrown unchanged.
                this._logger.Error(e, $"Failure while deleting profile access permission association with AccessPermissionID: {association.AccessPermissionId} and ProfileID: {association.ProfileId}.");
                throw;
            }
        }

        /// <summary>
        /// The DeleteProfileAccessPermissionAssociationAsync.
        /// </summary>
        /// <param name="association">The association<see cref="ProfileAccessPermissionAssociation"/>.</param>
        /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task{(bool, Guid?)}"/>.</returns>
        public async Task<(bool, Guid?)> DeleteProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken)
        {
            if (association is null)
            {
                throw new ArgumentNullException(nameof(association));
            }

            var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // The transaction is started synchronously; only the delete itself is awaited and
                // receives the cancellation token.
                databaseStoreService.StartTransaction();

                await this._deleteProfileAccessPermissionAssociationDataAccessService
                    .DeleteProfileAccessPermissionAssociationAsync(association, cancellationToken);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                // As in the blocking form, a data-store failure returns false with the general
                // database failure id instead of throwing.
                return (false, ProfileManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                databaseStoreService.Rollback();
                // Any other exception, including one raised by the awaited delete on cancellation,
                // is logged after the rollback and then rethrown.
                this._logger.Error(e, $"Failure while deleting profile access permission association with AccessPermissionID: {association.AccessPermissionId} and ProfileID: {association.ProfileId} async.");
                throw;
            }
        }

        #endregion
    }
}
