/*
 * Records the outcome of a login attempt on the user's row. It updates only the lock timestamp,
 * failed-login count and modified time of the user whose ID the authentication result carries.
 * TryStoreLoginAttempt and TryStoreLoginAttemptAsync build the same UPDATE through
 * GetStoreAuthenticationCommand and report true only when exactly one row changed. They differ on
 * errors: the blocking method logs and rethrows, while the async one logs and returns false.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.Authentication;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement.Authentication
{
    internal class AuthenticationUserInformationStoreService : IStoreUserLoginAttemptDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Supplies the Modified time written with each update.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// Creates a new instance of the <see cref="AuthenticationUserInformationStoreService"/> class.
        /// </summary>
        /// <param name="logFactoryService">A log factory service.</param>
        /// <param name="dataStoreFactoryService">A store factory service.</param>
        /// <param name="dateTimeInformationService">A service that provides dates and times.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="logFactoryService"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="dataStoreFactoryService"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="dateTimeInformationService"/> is null.</exception>
        public AuthenticationUserInformationStoreService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDateTimeInformation dateTimeInformationService)
        {
            _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/>
        public bool TryStoreLoginAttempt(AuthenticationResultInformation authenticationResultInformation)
        {
            // A null argument is rejected before a store is obtained, so nothing is logged for it.
            if (authenticationResultInformation == null)
            {
                throw new ArgumentNullException(nameof(authenticationResultInformation));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // A missing UserId makes this throw InvalidOperationException inside the try, so
                // it is logged and rethrown.
                var command = GetStoreAuthenticationCommand(databaseStoreService, authenticationResultInformation);
                var result = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);

                // The update filters on the user ID. Zero rows, for example for an unknown ID,
                // give false, and so does any count other than exactly 1.
                if (result != 1)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while storing authentication information.");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<bool> TryStoreLoginAttemptAsync(AuthenticationResultInformation authenticationResultInformation, CancellationToken cancellationToken)
        {
            if (authenticationResultInformation == null)
            {
                throw new ArgumentNullException(nameof(authenticationResultInformation));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                var command = GetStoreAuthenticationCommand(databaseStoreService, authenticationResultInformation);
                // Any exception here, including a missing UserId or a cancellation through the
                // token, ends in the catch below and becomes false.
                var result = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);

                if (result != 1)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while storing authentication information.");
                // The caller gets false both when no single row was updated and when the store
                // failed; only the log tells the two apart.
                return false;
            }
        }

        /// <summary>
        /// Gets a command to store the authentication.
        /// </summary>
        /// <param name="databaseDataStoreService">A database store service.</param>
        /// <param name="authenticationResultInformation">An authentication result information.</param>
        /// <returns>A database command.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="databaseDataStoreService"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="authenticationResultInformation"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when parameter <see cref="AuthenticationResultInformation.UserId"/> is null.</exception>
        private IDbCommand GetStoreAuthenticationCommand(IProvideDatabaseDataStoreService databaseDataStoreService, AuthenticationResultInformation authenticationResultInformation)
        {
            if (databaseDataStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseDataStoreService));
            }

            if (authenticationResultInformation == null)
            {
                throw new ArgumentNullException(nameof(authenticationResultInformation));
            }

            // The UPDATE needs a row key, so a result without a user ID cannot be stored and is
            // refused here.
            if (authenticationResultInformation.UserId == null)
            {
                throw new InvalidOperationException("A login attempt shall be stored with the user but the user ID is missing!");
            }

            var dataManipulationService = databaseDataStoreService.GetDataManipulationService<User>();
            var userId = authenticationResultInformation.UserId.Value;
            // Only Id and the three columns to write are filled in. The other User properties keep
            // their defaults but are not named in the update below.
            var user = new User
            {
                Id = userId,
                LockTimestamp = authenticationResultInformation.LockTimeStamp,
                FailedLogins = authenticationResultInformation.FailedLogins,
                Modified = _dateTimeInformationService.Now
            };

            // UseColumn limits the SET list to LockTimestamp, FailedLogins and Modified, so the
            // rest of the user row is left untouched. WhereColumnValue restricts the update to the
            // row whose Id matches.
            var command = dataManipulationService.UseColumn(u => u.LockTimestamp)
                .UseColumn(u => u.FailedLogins)
                .UseColumn(u => u.Modified)
                .WhereColumnValue(u => u.Id, userId)
                .GetUpdateCommand(databaseDataStoreService, user);
            return command;
        }
    }
}
