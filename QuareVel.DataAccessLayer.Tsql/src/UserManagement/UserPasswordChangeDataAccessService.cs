/*
 * Stores a new password for one user: the encrypted password and salt are written to that user's
 * row together with IsPasswordChangeRequired set to false and a fresh Modified time.
 * ChangePassword and ChangePasswordAsync build a partial User and let GetUpdateUserCommand turn it
 * into an UPDATE filtered by Id. They then run it and pass the affected-row count to
 * ThrowExceptionIfUpdateFailed, which accepts exactly one row only. Exceptions other than
 * DataStoreException are logged before being rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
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
    internal class UserPasswordChangeDataAccessService : IChangeUserPasswordDataAccessService
    {
        #region Private fields
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        #endregion Private fields

        #region Construction
        public UserPasswordChangeDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService
            )
        {
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        #endregion Construction

        #region Public methods
        public DateTime ChangePassword(Guid userId, string encryptedPassword, Guid passwordSalt)
        {
            if (userId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(userId));

            if (passwordSalt == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(passwordSalt));

            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Besides the new password and salt, the update clears IsPasswordChangeRequired.
                var user = new User
                {
                    Id = userId,
                    Password = encryptedPassword,
                    PasswordSalt = passwordSalt,
                    IsPasswordChangeRequired = false,
                    Modified = _dateTimeInformationService.Now
                };

                var command = GetUpdateUserCommand(databaseStoreService, user);

                var affectedRecords = databaseStoreService
                    .GetDbCommandExecutionService()
                    .ExecuteNonQuery(command);

                ThrowExceptionIfUpdateFailed(affectedRecords);

                // This is the same timestamp that was written to the row, so the caller can keep
                // its copy in step without reloading the user.
                return user.Modified;
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
            {
                _logger.Error(exception, "Failure while storing user.");
                throw;
            }
        }

        /// <summary>
        /// Same flow as ChangePassword, but the UPDATE is awaited with the token.
        /// </summary>
        public async Task<DateTime> ChangePasswordAsync(Guid userId, string encryptedPassword, Guid passwordSalt, CancellationToken cancellationToken)
        {
            if (userId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(userId));

            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var user = new User
                {
                    Id = userId,
                    Password = encryptedPassword,
                    PasswordSalt = passwordSalt,
                    IsPasswordChangeRequired = false,
                    Modified = _dateTimeInformationService.Now
                };

                var command = GetUpdateUserCommand(databaseStoreService, user);

                var affectedRecords = await databaseStoreService
                    .GetDbCommandExecutionService()
                    .ExecuteNonQueryAsync(command, cancellationToken);

                ThrowExceptionIfUpdateFailed(affectedRecords);

                return user.Modified;
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException))
            {
                _logger.Error(exception, "Failure while storing user.");
                throw;
            }
        }
        #endregion Public methods

        #region Private auxiliary methods
        /// <summary>
        /// Names the password, salt, flag and modified columns with UseColumn and filters on
        /// user.Id; Id is used only in the filter, not in the column list.
        /// </summary>
        private static IDbCommand GetUpdateUserCommand(
            IProvideDatabaseDataStoreService databaseStoreService,
            User user)
        {
            if (databaseStoreService is null)
                throw new ArgumentNullException(nameof(databaseStoreService));

            if (user is null)
                throw new ArgumentNullException(nameof(user));

            IProvideDataManipulationCommandService<User> dss = databaseStoreService.GetDataManipulationService<User>();
            IDbCommand command = dss
                .UseColumn(u => u.Password)
                .UseColumn(u => u.PasswordSalt)
                .UseColumn(u => u.IsPasswordChangeRequired)
                .UseColumn(u => u.Modified)
                .WhereColumnValue(u => u.Id, user.Id)
                .GetUpdateCommand(databaseStoreService, user);
            return command;
        }

        /// <summary>
        /// Maps the row count to an outcome. Exactly 1 returns normally, and 0 means no row had the
        /// ID, so a DataStoreException is logged and thrown. Above 1 throws a DataStoreException
        /// that is logged neither here nor by the caller's filtered catch. A negative count throws
        /// ArgumentOutOfRangeException, which the caller's catch does log.
        /// </summary>
        private void ThrowExceptionIfUpdateFailed(int affectedRecords)
        {
            if (affectedRecords < 0)
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));

            if (affectedRecords == 0)
            {
                var exception = new DataStoreException("The record that shall be updated doesn't exist.");
                _logger.Error(exception);
                throw exception;
            }

            if (affectedRecords > 1)
            {
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }
        #endregion Private auxiliary methods
    }
}
