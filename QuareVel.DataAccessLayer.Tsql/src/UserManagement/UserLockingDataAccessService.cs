/*
 * Marks a user as locked by updating that user's row with the current time as lock timestamp, a
 * failed-login count of zero and a new modified time. TryLockUser checks the ID, gets a started
 * database data store from the factory, fills a partial User with only these values and passes it
 * to LockUser. LockUser builds an UPDATE filtered by Id through the DML service and returns the
 * row count. The lock counts as done only when exactly one row changed, and errors are logged and
 * rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;
using System;
using System.Data;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement
{
    internal class UserLockingDataAccessService : ILockUserDataAccessService
    {
        #region Private fields
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        #endregion Private fields

        #region Construction
        public UserLockingDataAccessService(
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
        /// <summary>
        /// Returns false instead of throwing when the count is not 1: the count is 0 when no user
        /// has this ID, or above 1 if the Id match is not unique.
        /// </summary>
        public bool TryLockUser(Guid userId)
        {
            if (userId == Guid.Empty)
                throw new ArgumentOutOfRangeException(nameof(userId));

            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Now is read twice, so LockTimestamp and Modified can differ slightly.
                var user = new User
                {
                    Id = userId,
                    LockTimestamp = _dateTimeInformationService.Now,
                    FailedLogins = 0,
                    Modified = _dateTimeInformationService.Now,
                };

                var numberAffectegRecords = LockUser(databaseStoreService, user);
                if (numberAffectegRecords != 1)
                    return false;
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while locking user with ID \"{userId}\".");
                throw;
            }
        }
        #endregion Public methods

        #region Private auxiliary methods
        /// <summary>
        /// Builds the UPDATE from the four columns named by UseColumn, taking their values from
        /// user, with a filter on user.Id. The affected-row count from ExecuteNonQuery is returned
        /// unchanged.
        /// </summary>
        private static int LockUser(
            IProvideDatabaseDataStoreService databaseStoreService,
            User user)
        {
            if (databaseStoreService is null)
                throw new ArgumentNullException(nameof(databaseStoreService));

            if (user is null)
                throw new ArgumentNullException(nameof(user));

            IProvideDataManipulationCommandService<User> dss = databaseStoreService.GetDataManipulationService<User>();
            IDbCommand command = dss
                .UseColumn(u => u.Id)
                .UseColumn(u => u.LockTimestamp)
                .UseColumn(u => u.FailedLogins)
                .UseColumn(u => u.Modified)
                .WhereColumnValue(u => u.Id, user.Id)
                .GetUpdateCommand(databaseStoreService, user);

            var affectedRecords = databaseStoreService
                .GetDbCommandExecutionService()
                .ExecuteNonQuery(command);

            return affectedRecords;
        }
        #endregion Private auxiliary methods
    }
}
