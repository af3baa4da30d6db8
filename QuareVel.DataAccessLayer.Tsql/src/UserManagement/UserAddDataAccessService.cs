/*
 * Inserts a new user row. Both public methods reject a null user, obtain a started database data
 * store, stamp Created and Modified from the date-time service, build an insert covering every
 * mapped column and execute it. Failures after the store is started are logged and rethrown. The
 * timestamps are written onto the caller's own object, so they remain visible to the caller after
 * the call, whether it succeeds or fails.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;
using QuareVel.Calendar.Contracts.Services;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    // ######################################################################
    /// <summary>
    /// This <see langword="class"/> adds a <see cref="User"/>.
    /// </summary>
    // ######################################################################
    internal class UserAddDataAccessService
        : IAddUserDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Source of the current time for Created and Modified; both public methods read it through
        /// this service.
        /// </summary>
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
        public UserAddDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            // The log factory is needed only to create the logger, so it is checked here and not
            // kept.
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
        /// This method stores a new <see cref="User"/>.
        /// </summary>
        /// <param name="user">
        /// The <see cref="User"/> that shall be stored.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        // ######################################################################
        public void AddUser(User user)
        {
            // Checked before any store is started, so a null user neither starts a store nor
            // reaches the logging catch block.
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // DateTime.MinValue is the default of an unset DateTime, so a user with no
                // creation time gets the current time, while a user that already carries a
                // creation time keeps it.
                user.Created = user.Created != DateTime.MinValue
                    ? user.Created
                    : _dateTimeInformationService.Now;

                // Modified is always overwritten. Now is read a second time here, so Created and
                // Modified of a fresh user can differ slightly.
                user.Modified = _dateTimeInformationService.Now;

                var dbCommand = GetDbCommand(databaseStoreService, user);

                // The returned row count is not evaluated; only an exception raised by the store
                // marks the insert as failed.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while storing new user.");
                throw;
            }
        }

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="User"/> asynchronously.
        /// </summary>
        /// <param name="user">
        /// The <see cref="User"/> that shall be stored.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        // ######################################################################
        public async Task AddUserAsync(User user, CancellationToken cancellationToken)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Same timestamp rules as AddUser; only the execution is awaited with the
                // cancellation token.
                user.Created = user.Created != DateTime.MinValue
                    ? user.Created
                    : _dateTimeInformationService.Now;

                user.Modified = _dateTimeInformationService.Now;

                var dbCommand = GetDbCommand(databaseStoreService, user);

                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while storing new user.");
                throw;
            }
        }

        /// <summary>
        /// Static builder for the insert command; it repeats the null checks of its callers.
        /// </summary>
        private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, User user)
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
            // UseAllColumns puts every column mapped for User into the insert, including Id and
            // the password fields, with values read from the user object after the timestamps were
            // set.
            var dbCommand = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, user);

            return dbCommand;
        }
    }
}
