/*
 * Marks a stored user as inactive. Each public method rejects a null user and obtains a started
 * database data store. It sets IsActive to false and Modified to the current time on the caller's
 * object, then executes an update limited to those columns for the row with the user's Id.
 * Failures after the store is started are logged with the user's Id and rethrown. The WHERE clause
 * holds only the Id, so unlike the change service no concurrency check on Modified takes place.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    // ######################################################################
    /// <summary>
    /// This <see langword="class"/> deactivates the <see cref="User"/>.
    /// </summary>
    // ######################################################################
    internal class UserDeactivationDataAccessService
        : IDeactivateUserDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        // ######################################################################
        /// <summary>
        /// This is the constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// logFactoryService
        /// or
        /// dataStoreFactoryService
        /// or
        /// dateTimeInformationService
        /// </exception>
        // ######################################################################
        public UserDeactivationDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            // The log factory is needed only to create the logger, so it is checked here and not
            // stored.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        // ######################################################################
        /// <summary>
        /// This method deactivates a <see cref="User"/>.
        /// </summary>
        /// <param name="user">
        /// The <see cref="User"/> that shall be deactivated.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        // ######################################################################
        public void DeactivateUser(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Both fields are set on the passed object before the command is built, because
                // the command reads its values from that object; the caller therefore sees the
                // inactive state even when execution fails.
                user.IsActive = false;
                user.Modified = _dateTimeInformationService.Now;

                var dbCommand = DeactivateUser(databaseStoreService, user);
                // The affected row count is not inspected, so an Id without a matching row
                // completes without raising an exception.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
            }
            catch (Exception exception)
            {
                // The user is known to be non-null at this point, so its Id can safely go into the
                // log message.
                _logger.Error(exception, $"Failure while deactivating user with ID \"{user.Id}\".");
                throw;
            }
        }

        // ######################################################################
        /// <summary>
        /// This method deactivates a <see cref="User"/> asynchronously.
        /// </summary>
        /// <param name="user">
        /// The <see cref="User"/> that shall be deactivated.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        // ######################################################################
        public async Task DeactivateUserAsync(User user, CancellationToken cancellationToken)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                user.IsActive = false;
                user.Modified = _dateTimeInformationService.Now;

                var dbCommand = DeactivateUser(databaseStoreService, user);
                // Awaited counterpart of DeactivateUser, with the same field changes made before
                // the command is built.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while deactivating user with ID \"{user.Id}\".");
                throw;
            }
        }

        /// <summary>
        /// Private static overload that only builds the command: it shares the public method's name
        /// but takes the data store and returns the command instead of executing it.
        /// </summary>
        private static IDbCommand DeactivateUser(IProvideDatabaseDataStoreService databaseStoreService, User user)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var dataManipulationService = databaseStoreService.GetDataManipulationService<User>();

            // Only Id, IsActive and Modified are selected, so every other column keeps its stored
            // value regardless of what the object holds.
            var dbCommand = dataManipulationService
                .UseColumn(user => user.Id)
                .UseColumn(user => user.IsActive)
                .UseColumn(user => user.Modified)
                .WhereColumnValue(user => user.Id, user.Id)
                .GetUpdateCommand(databaseStoreService, user);

            return dbCommand;
        }
    }
}
