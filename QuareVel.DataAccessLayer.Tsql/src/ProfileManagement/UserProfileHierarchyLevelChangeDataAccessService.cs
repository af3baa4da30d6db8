using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.Calendar.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement
{
    /// <summary>
    ///   Data access service for changing a user profile hierarchy level.
    /// </summary>
    internal class UserProfileHierarchyLevelChangeDataAccessService : IChangeUserProfileHierarchyLevelDataAccessService
    {
        #region Fields

        /// <summary>
        ///   The logging service.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        ///   A service for providing support for data stores.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        ///   Service for detecting concurrency issues.
        /// </summary>
        private readonly IProvideUniqueEntityConcurrencyDetectionService<UserProfileHierarchyLevel> _concurrencyCheckService;

        /// <summary>
        ///   The service to get date and time information.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="UserProfileHierarchyLevelChangeDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The service for creating loggers.</param>
        /// <param name="dataStoreFactoryService">A service for providing support for data stores.</param>
        /// <param name="concurrencyCheckService">Service for detecting concurrency issues in database systems.</param>
        /// <param name="dateTimeInformationService">The service to get date and time information.</param>
        public UserProfileHierarchyLevelChangeDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideUniqueEntityConcurrencyDetectionService<UserProfileHierarchyLevel> concurrencyCheckService, IProvideDateTimeInformation dateTimeInformationService)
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

        #endregion

        #region IChangeUserProfileHierarchyLevelDataAccessService implementation

        /// <summary>
        ///   Change the given <paramref name="userProfileHierarchyLevel"/>.
        /// </summary>
        /// <param name="userProfileHierarchyLevel">The <see cref="UserProfileHierarchyLevel"/> to change.</param>
        public void ChangeUserProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel)
        {
            if (userProfileHierarchyLevel == null)
            {
                throw new ArgumentNullException(nameof(userProfileHierarchyLevel));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // The stored Modified value is captured before it is overwritten, because the
                // update only matches the row whose Modified still equals this value; reading it
                // after the assignment would match nothing and every update would look like a
                // conflict.
                DateTime concurrencyCheckDate = userProfileHierarchyLevel.Modified;
                // The entity is changed in memory before the update runs, so if the update fails
                // the caller's object keeps the new timestamp and no longer holds the value the
                // row was read with.
                userProfileHierarchyLevel.Modified = _dateTimeInformationService.Now;

                IDbCommand updateProfileCommand = GetUpdateProfileCommand(databaseStoreService, userProfileHierarchyLevel, concurrencyCheckDate);

                IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();

                // The returned row count is what reveals a conflict: zero means the Id and
                // Modified filter matched no row.
                int affectedRecords = dbCommandExecutionService.ExecuteNonQuery(updateProfileCommand);

                ThrowExceptionIfUpdateFailed(userProfileHierarchyLevel, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException)
                                              && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                _logger.Error(exception, "Failure while storing user profile hierarchy level.");
                throw;
            }
        }

        /// <summary>
        ///   Change the given <paramref name="userProfileHierarchyLevel"/>.
        /// </summary>
        /// <param name="userProfileHierarchyLevel">The <see cref="UserProfileHierarchyLevel"/> to change.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> to observe while waiting for the task to complete.</param>
        public async Task ChangeUserProfileHierarchyLevelAsync(UserProfileHierarchyLevel userProfileHierarchyLevel, CancellationToken cancellationToken)
        {
            if (userProfileHierarchyLevel == null)
            {
                throw new ArgumentNullException(nameof(userProfileHierarchyLevel));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Same order as the synchronous method: keep the old Modified for the WHERE
                // filter, then stamp the new time.
                DateTime concurrencyCheckDate = userProfileHierarchyLevel.Modified;
                userProfileHierarchyLevel.Modified = _dateTimeInformationService.Now;

                IDbCommand updateProfileCommand = GetUpdateProfileCommand(databaseStoreService, userProfileHierarchyLevel, concurrencyCheckDate);

                IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();

                int affectedRecords = await dbCommandExecutionService.ExecuteNonQueryAsync(updateProfileCommand, cancellationToken);

                ThrowExceptionIfUpdateFailed(userProfileHierarchyLevel, affectedRecords, concurrencyCheckDate);
            }
            catch (Exception exception) when (exception.GetType() != typeof(DataStoreException)
                                              && exception.GetType() != typeof(DataStoreConcurrencyException))
            {
                _logger.Error(exception, "Failure while storing user profile hierarchy level (async).");
                throw;
            }
        }
        #endregion

        #region Non-public methods

        /// <summary>
        ///   Gets the update <see cref="UserProfileHierarchyLevel"/> <see cref="IDbCommand"/>.
        /// </summary>
        /// <param name="databaseStoreService">The <see cref="IProvideDatabaseDataStoreService"/> for accessing database data.</param>
        /// <param name="userProfileHierarchyLevel">The <see cref="UserProfileHierarchyLevel"/> to update.</param>
        /// <param name="concurrencyCheckDate">The optional concurrency check date.</param>
        private static IDbCommand GetUpdateProfileCommand(IProvideDatabaseDataStoreService databaseStoreService, UserProfileHierarchyLevel userProfileHierarchyLevel
                                                          , DateTime? concurrencyCheckDate)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (userProfileHierarchyLevel == null)
            {
                throw new ArgumentNullException(nameof(userProfileHierarchyLevel));
            }

            IProvideDataManipulationCommandService<UserProfileHierarchyLevel> dmlService = databaseStoreService.GetDataManipulationService<UserProfileHierarchyLevel>();
            // Id and Created are left out of the SET list so the update never rewrites the key or
            // the creation time; the WHERE on Id plus the old Modified value turns the update into
            // an optimistic concurrency check.
            IDbCommand updateUserProfileHierarchyCommand = dmlService.UseAllColumns()
                                                                     .IgnoreColumn(up => up.Id)
                                                                     .IgnoreColumn(up => up.Created)
                                                                     .WhereColumnValue(up => up.Id, userProfileHierarchyLevel.Id)
                                                                     .WhereColumnValue(up => up.Modified, concurrencyCheckDate)
                                                                     .GetUpdateCommand(databaseStoreService, userProfileHierarchyLevel);

            return updateUserProfileHierarchyCommand;
        }

        /// <summary>
        ///   Throws an exception if the update has failed.
        /// </summary>
        /// <param name="userProfileHierarchyLevel">The <see cref="UserProfileHierarchyLevel"/> to update.</param>
        /// <param name="affectedRecords">The number of affected records.</param>
        /// <param name="concurrencyCheckDate">The optional concurrency check date.</param>
        private void ThrowExceptionIfUpdateFailed(UserProfileHierarchyLevel userProfileHierarchyLevel, int affectedRecords, DateTime concurrencyCheckDate)
        {
            // A negative count cannot come from a matched update, so it is treated as an invalid
            // argument instead of a result.
            if (affectedRecords < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(affectedRecords));
            }

            if (affectedRecords == 0)
            {
                // No record has been changed. One possible and the most likely reason is, that a concurrency situation has occurred.
                Exception exception;
                // Zero rows can mean the row was changed by someone else or removed; the
                // concurrency service is asked which, so the caller gets a concurrency error in
                // one case and a missing-record error in the other.
                if (_concurrencyCheckService.HasConcurrencyIssue(userProfileHierarchyLevel, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
                {
                    exception = new DataStoreConcurrencyException();
                }
                else
                {
                    exception = new DataStoreException("The record that shall be updated doesn't exist.");
                }

                _logger.Error(exception);
                throw exception;
            }

            // More than one row means the Id filter matched several rows; this throw is not logged
            // here, and the catch in the caller does not log it either.
            if (affectedRecords > 1)
            {
                throw new DataStoreException("Multiple records have been updated instead of one record only!");
            }
        }

        #endregion
    }
}
