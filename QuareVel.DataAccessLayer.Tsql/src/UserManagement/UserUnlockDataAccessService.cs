/*
 * Clears a user's lock state: it sets LockTimestamp and FailedLogins to null and stamps Modified
 * with the current time from the date-time service. The UPDATE comes from the User data
 * manipulation service, built from those three columns with a WHERE on Id, and values are read
 * from a partly filled User object. Success means exactly one row was affected; the Modified value
 * written is then returned, and in any other case a default DateTime is returned.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    internal class UserUnlockDataAccessService : IUnlockUserDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Supplies the Modified timestamp, so the time written and returned is whatever this
        /// service reports as Now.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        public UserUnlockDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideDateTimeInformation dateTimeInformationService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// An empty GUID throws before any database work. Database errors are logged and rethrown,
        /// while "no such user" is reported through the Success flag instead.
        /// </summary>
        public (bool Success, DateTime Modified) UnlockUser(Guid userId)
        {
            if (userId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(userId));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {
                // Serves only as a carrier for the values the update reads. Apart from Id, only
                // the three columns named in GetUnlockUserCommand are used, so other User
                // properties left at their defaults are not part of the command.
                var user = new User
                {
                    Id = userId,
                    LockTimestamp = null,
                    FailedLogins = null,
                    Modified = _dateTimeInformationService.Now
                };

                var updateCommand = GetUnlockUserCommand(databaseStoreService, user);
              
                var result = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(updateCommand);

                // Zero affected rows means no user has this ID. For example, an unknown ID gives
                // (false, default(DateTime)), whose value is DateTime.MinValue.
                if (result != 1)
                {
                    return (false, new DateTime());
                }

                // Returns the exact timestamp that was written, so the caller can keep its copy in
                // step without reloading the row.
                return (true, user.Modified);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while unlocking user with ID \"{userId}\".");
                throw;
            }
        }

        /// <summary>
        /// Same steps as UnlockUser; the token is passed only to the update execution.
        /// </summary>
        public async Task<(bool Success, DateTime Modified)> UnlockUserAsync(Guid userId, CancellationToken cancellationToken)
        {
            if (userId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(userId));

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            
            try
            {
                var user = new User
                {
                    Id = userId,
                    LockTimestamp = null,
                    FailedLogins = null,
                    Modified = _dateTimeInformationService.Now
                };

                var updateCommand = GetUnlockUserCommand(databaseStoreService, user);

                var results = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(updateCommand, cancellationToken);
               
                if (results != 1)
                {
                    return (false, new DateTime());
                }

                return (true, user.Modified);
            }
            catch (Exception exception)
            {
               _logger.Error(exception, $"Failure while unlocking user with ID \"{userId}\" async.");
               throw;
            }
        }

        /// <summary>
        /// The chain picks the columns to set, adds the key filter on Id, and then builds the
        /// UPDATE with values taken from the given user.
        /// </summary>
        private static IDbCommand GetUnlockUserCommand(IProvideDatabaseDataStoreService databaseStoreService, User user)
        {
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));
            if (user == null) throw new ArgumentNullException(nameof(user));

            IProvideDataManipulationCommandService<User> dataManipulationService = databaseStoreService.GetDataManipulationService<User>();

            var updateCommand = dataManipulationService
                .UseColumn(u => u.LockTimestamp)
                .UseColumn(u => u.FailedLogins)
                .UseColumn(u => u.Modified)
                .WhereColumnValue(u => u.Id, user.Id)
                .GetUpdateCommand(databaseStoreService, user);

            return updateCommand;
        }
    }
}
