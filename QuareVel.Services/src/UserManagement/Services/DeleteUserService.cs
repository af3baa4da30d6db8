/*
 * Deletes one user together with that user's instrument associations in a single data store
 * transaction, after refusing protected accounts. Both the sync and async paths validate the id,
 * start a transaction and run VerifyDeletionPrerequisites. A rejection is rolled back and
 * returned; otherwise associations and then the user are deleted and the transaction is committed.
 * Results come back as a (success, messageId) tuple. A DataStoreException becomes a
 * DataStoreDeleteFailure result without being thrown, while any other exception is rolled back,
 * logged and rethrown.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Provides functionality for delete user service.
    /// </summary>
    internal class DeleteUserService : IDeleteUserService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IDeleteUserDataAccessService _deleteUserDataAccessService;
        private readonly IDeleteInstrumentUserAssociationDataAccessService _deleteInstrumentUserAssociationDataAccessService;
        /// <summary>
        /// This service supplies the configuration that names the auto-login user. It is queried on
        /// every deletion request rather than once in the constructor.
        /// </summary>
        private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserProfileManagementConfigurationService;

        public DeleteUserService(ILogFactoryService logFactoryService,
                                    IProvideDataStoreFactoryService dataStoreFactoryService,
                                    IDeleteUserDataAccessService deleteUserDataAccessService,
                                    IDeleteInstrumentUserAssociationDataAccessService deleteInstrumentUserAssociationDataAccessService,
                                    ILoadConfigurationService<UserManagementConfiguration> loadUserProfileManagementConfigurationService)
        {
            ArgumentNullException.ThrowIfNull(logFactoryService);

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _deleteUserDataAccessService = deleteUserDataAccessService ?? throw new ArgumentNullException(nameof(deleteUserDataAccessService));
            _deleteInstrumentUserAssociationDataAccessService = deleteInstrumentUserAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deleteInstrumentUserAssociationDataAccessService));
            _loadUserProfileManagementConfigurationService = loadUserProfileManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserProfileManagementConfigurationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public (bool success, Guid? messageId) DeleteUser(Guid userId)
        {
            // An empty id is treated as a caller error rather than a business rejection. It throws
            // before any data store service is acquired.
            if (userId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(userId));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // Unlike the read-only services, which call Start, this path uses StartTransaction
                // so both deletions commit or roll back together.
                databaseStoreService.StartTransaction();

                // The check runs inside the open transaction, which a rejection rolls back.
                var result = VerifyDeletionPrerequisites(userId);
                if (!result.success)
                {
                    databaseStoreService.Rollback();
                    return result;
                }

                // deletion: instrument association, user
                _deleteInstrumentUserAssociationDataAccessService.DeleteInstrumentUserAssociationsByUserId(userId);
                _deleteUserDataAccessService.DeleteUser(userId);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                // Data store failures are rolled back and returned as (false,
                // DataStoreDeleteFailure) without logging, so callers can show the message instead
                // of handling an exception.
                databaseStoreService.Rollback();

                return (false, UserManagementMessageIds.DataStoreDeleteFailure);
            }
            catch (Exception ex)
            {
                // Any other failure is rolled back, logged with the user id and rethrown
                // unchanged.
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while deleting user with ID: {userId}.");
                throw;
            }

        }

        /// <inheritdoc />
        public async Task<(bool success, Guid? messageId)> DeleteUserAsync(Guid userId, CancellationToken cancellationToken)
        {
            if (userId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(userId));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction();

                // The prerequisite check stays synchronous even on the async path, including its
                // configuration load.
                var result = VerifyDeletionPrerequisites(userId);
                if (!result.success)
                {
                    databaseStoreService.Rollback();
                    return result;
                }

                // deletion: instrument association, user
                await _deleteInstrumentUserAssociationDataAccessService.DeleteInstrumentUserAssociationsByUserIdAsync(userId, cancellationToken);
                await _deleteUserDataAccessService.DeleteUserAsync(userId, cancellationToken);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, UserManagementMessageIds.DataStoreDeleteFailure);
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while deleting user with ID: {userId} async.");
                throw;
            }
        }

        // ensure, that auto-login user and administrator user cannot be deleted
        private (bool success, Guid? messageId) VerifyDeletionPrerequisites(Guid userId)
        {
            // The auto-login check comes first, so an id that is both the auto-login user and the
            // administrator yields AutoLoginUserDeletion. For example, if AutoLoginUserId equals
            // the requested id, (false, AutoLoginUserDeletion) is returned and the caller rolls
            // back with nothing deleted.
            var userManagementConfiguration = _loadUserProfileManagementConfigurationService.Load();
            if (userManagementConfiguration.AutoLoginUserId == userId)
                return (false, UserManagementMessageIds.AutoLoginUserDeletion);

            // The administrator account is matched against a fixed id from Signatures and is
            // refused whatever the configuration says.
            if (userId == Signatures.AdministratorUserId)
                return (false, UserManagementMessageIds.DeleteRequestRejectedProtectedSystemAccount);

            // Success carries a null message id, matching the tuple returned after a committed
            // deletion.
            return (true, null);
        }
    }
}
