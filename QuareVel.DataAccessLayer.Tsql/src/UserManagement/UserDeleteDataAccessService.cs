/*
 * Removes a user row by its Id. Both public methods reject Guid.Empty, obtain a started database
 * data store, execute the delete command built by GetDeleteUserCommand and require exactly one
 * affected row, raising a DataStoreException otherwise. The synchronous method passes that
 * DataStoreException through an exact-type catch filter without logging it, while the asynchronous
 * method logs every failure before rethrowing.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    // ######################################################################
    /// <summary>
    /// This <see langword="class"/> deletes a <see cref="User"/>.
    /// </summary>
    // ######################################################################
    internal class UserDeleteDataAccessService
        : IDeleteUserDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        // ######################################################################
        /// <summary>
        /// This is the constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// logFactoryService
        /// or
        /// dataStoreFactoryService
        /// </exception>
        // ######################################################################
        public UserDeleteDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            // Only the data store factory is kept; the log factory is used once, below, to create
            // the logger.
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        // ######################################################################
        /// <summary>
        /// This method deletes a <see cref="User"/> that matches a special ID.
        /// </summary>
        /// <param name="userId">
        /// The ID of the <see cref="User"/> to be deleted.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="userId"/> is empty.</exception>
        // ######################################################################
        public void DeleteUser(Guid userId)
        {
            // Guid.Empty is rejected before any store is started, so such a call neither executes
            // a command nor is logged.
            if (userId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var dbCommand = GetDeleteUserCommand(databaseStoreService, userId);
                var rowsAffected = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);

                // Exactly one row must be removed: 0 means no user has this Id, more than one
                // would mean the Id matched several rows. Both cases raise the same
                // DataStoreException.
                if (rowsAffected != 1)
                {
                    throw new DataStoreException("User could not be deleted");
                }
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
            {
                // The filter compares the exact type, so the DataStoreException thrown above
                // reaches the caller unlogged, while all other exceptions are logged with the Id
                // first.
                _logger.Error(exception, $"Failure while deleting user with ID \"{userId}\".");

                throw;
            }
        }

        // ######################################################################
        /// <summary>
        /// This method deletes a <see cref="User"/> that matches a special ID asynchronously.
        /// </summary>
        /// <param name="userId">
        /// The ID of the <see cref="User"/> to be deleted.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="userId"/> is empty.</exception>
        // ######################################################################
        public async Task DeleteUserAsync(Guid userId, CancellationToken cancellationToken)
        {
            if (userId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var dbCommand = GetDeleteUserCommand(databaseStoreService, userId);
                var rowsAffected = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);

                // Same single-row requirement as in DeleteUser.
                if (rowsAffected != 1)
                {
                    throw new DataStoreException("User could not be deleted");
                }
            }
            catch (Exception exception)
            {
                // This catch has no filter, so the row-count DataStoreException is logged here as
                // well before it is rethrown.
                _logger.Error(exception, $"Failure while deleting user with ID \"{userId}\".");
                throw;
            }
        }

        /// <summary>
        /// Repeats the Guid.Empty check of its callers; a delete command needs no column list, only
        /// the Id condition.
        /// </summary>
        private static IDbCommand GetDeleteUserCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid userId)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (userId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<User>();

            // The Id comparison is the only condition, so the delete targets just the rows
            // carrying that key.
            var dbCommand = dataManipulationService
                .WhereColumnValue(user => user.Id, userId)
                .GetDeleteCommand(databaseStoreService);

            return dbCommand;
        }
    }
}
