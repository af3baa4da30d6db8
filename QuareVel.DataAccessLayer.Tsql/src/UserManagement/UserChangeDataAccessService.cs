/*
 * Updates a stored user under optimistic concurrency keyed on the Modified timestamp. Each public
 * method remembers the user's current Modified value, stamps a new one, and has
 * GetUpdateUserCommand write the changeable columns only where both Id and the old Modified value
 * still match. ThrowExceptionIfUpdateFailed then turns any row count other than one into an
 * exception, asking the concurrency detection service whether zero rows means a conflicting change
 * or a missing record. DataStoreException and DataStoreConcurrencyException bypass the catch
 * filters; other failures are logged and rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Model;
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
    /// This <see langword="class"/> changes a <see cref="User"/>.
    /// </summary>
    // ######################################################################
    internal class UserChangeDataAccessService
        : IChangeUserDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Consulted only when an update touches no row, to tell a concurrent modification apart
        /// from a record that does not exist.
        /// </summary>
        private readonly IProvideUniqueEntityConcurrencyDetectionService<User> _concurrencyCheckService;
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
        /// concurrencyCheckService
        /// or
        /// dateTimeInformationService
        /// </exception>
        // ######################################################################
        public UserChangeDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideUniqueEntityConcurrencyDetectionService<User> concurrencyCheckService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="User"/>.
        /// </summary>
        /// <param name="user">
        /// The <see cref="User"/> that shall be changed.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        /// <exception cref="DataStoreConcurrencyException">Thrown, when a concurrency problem was detected.</exception>
        /// <exception cref="DataStoreException">Thrown, when an unforseen <see cref="DataStoreException"/> occurred.</exception>
        // ######################################################################
        public void ChangeUser(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // The old Modified value must be captured before it is overwritten: it becomes the
                // WHERE condition while the new value goes into the SET list. Reversing these two
                // lines would compare against the new time and match no row.
                DateTime concurrencyCheckDate = user.Modified;
                // The caller's object keeps this new timestamp even when the update later fails.
                user.Modified = _dateTimeInformationService.Now;

                var dbCommand = GetUpdateUserCommand(databaseStoreService, user, concurrencyCheckDate);
                var affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);

                // Runs inside the try, so the exceptions it raises meet the catch filter below.
                ThrowExceptionIfUpdateFailed(user, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) &&
                                                 exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                // The filter compares exact types, so DataStoreException and
                // DataStoreConcurrencyException are rethrown without being logged here. Derived
                // types and every other exception, including the ArgumentOutOfRangeException for a
                // negative row count, are logged first.
                _logger.Error(exception, "Failure while storing user.");
                throw;
            }
        }

        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="User"/> asynchronously.
        /// </summary>
        /// <param name="user">
        /// The <see cref="User"/> that shall be changed.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        /// <exception cref="DataStoreConcurrencyException">Thrown, when a concurrency problem was detected.</exception>
        /// <exception cref="DataStoreException">Thrown, when an unforseen <see cref="DataStoreException"/> occurred.</exception>
        // ######################################################################
        public async Task ChangeUserAsync(User user, CancellationToken cancellationToken)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                DateTime concurrencyCheckDate = user.Modified;
                user.Modified = _dateTimeInformationService.Now;

                var dbCommand = GetUpdateUserCommand(databaseStoreService, user, concurrencyCheckDate);
                // Awaited counterpart of ChangeUser; the same capture-then-stamp order and the
                // same row-count check apply.
                int affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);

                ThrowExceptionIfUpdateFailed(user, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) &&
                                                 exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                _logger.Error(exception, "Failure while storing user async.");
                throw;
            }
        }

        /// <summary>
        /// Builds the concurrency-guarded update: the SET list is every mapped column minus the
        /// ignored ones, and the WHERE list pairs Id with the previous Modified value.
        /// </summary>
        private static IDbCommand GetUpdateUserCommand(
            IProvideDatabaseDataStoreService databaseStoreService,
            User user,
            DateTime? concurrencyCheckDate)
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

            // Id, Password, PasswordSalt, LockTimestamp, FailedLogins and Created keep their
            // stored values, so this update cannot change credentials, lock state or creation
            // time.
            var dbCommand = dataManipulationService
                .UseAllColumns()
                .IgnoreColumn(user => user.Id)
                .IgnoreColumn(user => user.Password)
                .IgnoreColumn(user => user.PasswordSalt)
                .IgnoreColumn(user => user.LockTimestamp)
                .IgnoreColumn(user => user.FailedLogins)
                .IgnoreColumn(user => user.Created)
                .WhereColumnValue(user => user.Id, user.Id)
                .WhereColumnValue(user => user.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, user);

            return dbCommand;
        }

        /// <summary>
        /// Requires exactly one affected row. Example: the user was loaded with one Modified value
        /// and another save changed it since; the WHERE no longer matches, affectedRecords is 0,
        /// and the detection service chooses between DataStoreConcurrencyException and a
        /// DataStoreException for a missing record.
        /// </summary>
        private void ThrowExceptionIfUpdateFailed(User user, int affectedRecords, DateTime concurrencyCheckDate)
        {
            // A negative count is rejected as out of range; the calling catch filter logs it
            // before rethrowing.
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }

            if (affectedRecords == 0)
            {
                Exception exception = _concurrencyCheckService.HasConcurrencyIssue(user, concurrencyCheckDate,
                        DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations)
                    ? new DataStoreConcurrencyException()
                    : (Exception)new DataStoreException("The record that shall be updated doesn't exist.");

                // Logged here because the callers' catch filters let these exception types pass
                // without logging.
                _logger.Error(exception);

                throw exception;
            }

            // More than one row means Id did not single out one record. This exception is thrown
            // without logging, and the callers' filters also let it pass unlogged.
            if (affectedRecords > 1)
            {
                var dataStoreException = new DataStoreException("Multiple records have been updated instead of one record only!");

                throw dataStoreException;
            }
        }
    }
}
