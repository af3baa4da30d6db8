/*
 * Loads the authentication details of active users as DtoAuthorizationInformation rows, either by
 * login name or by user ID, each in blocking and async form. The details are login name, stored
 * password and salt, failed-login count, lock time, language, names, profile and profile hierarchy
 * level. Table and column names are not hard-coded: the schema service maps the User, UserProfile
 * and UserProfileHierarchyLevel model types to their tables, and Initialize caches those three
 * tables once per instance. Every public method validates its input, gets a started store, calls
 * Initialize, builds a parameterized SELECT through CreateLoadCommand and hands it to the store's
 * entity provider. Failures after validation are logged and rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.Authentication;
using QuareVel.DataStore.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.Dto.UserManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.UserManagement.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.UserManagement.Authentication
{
    internal class AuthenticationUserInformationLoadingService : ILoadAuthenticationUserInformationService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Resolved in the constructor with the shared store configurations; Initialize later uses
        /// it to look up table metadata by model type.
        /// </summary>
        private readonly IProvideSchemaInformationService _schemaInformationService;
        private readonly IProvideStringExtensionsService _stringService;
        /// <summary>
        /// Guards the one-time table lookup in Initialize. _isInitialized and the three table
        /// fields below are written only inside that lock.
        /// </summary>
        private readonly object _initializationLocker = new();
        private bool _isInitialized = false;
        /// <summary>
        /// Table metadata for User, UserProfile and UserProfileHierarchyLevel. These stay null
        /// until Initialize runs, and CreateLoadCommand dereferences all three, so it must only be
        /// called after Initialize.
        /// </summary>
        private IDatabaseTable _userTable;
        private IDatabaseTable _profileTable;
        private IDatabaseTable _profileHierarchyTable;

        /// <summary>
        /// Creates a new instance of the <see cref="AuthenticationUserInformationLoadingService"/> class.
        /// </summary>
        /// <param name="logFactoryService">A log factory service.</param>
        /// <param name="dataStoreFactoryService">A store factory service.</param>
        /// <param name="typeResolverService">A service that allows the resolving of types.</param>
        /// <param name="stringService">A string service.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="logFactoryService"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="dataStoreFactoryService"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="typeResolverService"/> is null.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter <paramref name="stringService"/> is null.</exception>
        public AuthenticationUserInformationLoadingService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService, IProvideStringExtensionsService stringService)
        {
            _ = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));

            // The schema service is resolved here rather than injected; its tables are not read
            // until the first load call.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/>
        public IEnumerable<DtoAuthorizationInformation> GetByLoginName(string loginName)
        {
            // Whitespace-only names are also rejected with ArgumentNullException, which guarantees
            // that CreateLoadCommand gets a usable login-name filter.
            if (string.IsNullOrWhiteSpace(loginName))
            {
                throw new ArgumentNullException(nameof(loginName));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                Initialize();
                var loadCommand = CreateLoadCommand(databaseStoreService, loginName, null);
                var providerService = databaseStoreService.GetEntitiesProviderService<DtoAuthorizationInformation>();
                // All matching rows are returned. An empty result means the user is missing or
                // inactive.
                var result = providerService.Get(loadCommand);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading authorization information.");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<DtoAuthorizationInformation>> GetByLoginNameAsync(string loginName, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(loginName))
            {
                throw new ArgumentNullException(nameof(loginName));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                Initialize();
                var loadCommand = CreateLoadCommand(databaseStoreService, loginName, null);
                var providerService = databaseStoreService.GetEntitiesProviderService<DtoAuthorizationInformation>();
                // The token goes only to query execution; Initialize and command building run
                // synchronously before it.
                var result = await providerService.GetAsync(loadCommand, cancellationToken);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading authorization information async.");
                throw;
            }
        }

        /// <inheritdoc/>
        public DtoAuthorizationInformation GetByUserId(Guid userId)
        {
            // Guid.Empty is rejected up front, so CreateLoadCommand always receives a non-null
            // userId here.
            if (userId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                Initialize();
                var loadCommand = CreateLoadCommand(databaseStoreService, null, userId);
                var providerService = databaseStoreService.GetEntitiesProviderService<DtoAuthorizationInformation>();
                var result = providerService.Get(loadCommand);
                // Only the first row is taken. When the user is missing or inactive, the result is
                // the default value rather than an exception.
                return result.FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while loading authorization information for user ID \"{userId}\".");
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<DtoAuthorizationInformation> GetByUserIdAsync(Guid userId, CancellationToken cancellationToken)
        {
            if (userId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                Initialize();
                var loadCommand = CreateLoadCommand(databaseStoreService, null, userId);
                var providerService = databaseStoreService.GetEntitiesProviderService<DtoAuthorizationInformation>();
                var result = await providerService.GetAsync(loadCommand, cancellationToken);
                return result.FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while loading authorization information for user ID \"{userId}\" (async).");
                throw;
            }
        }

        /// <summary>
        /// Creates the load command.
        /// </summary>
        /// <param name="databaseStoreService">A database store service.</param>
        /// <param name="loginName">The login name of the user.</param>
        /// <param name="userId">The user ID of the user.</param>
        /// <returns>A database command.</returns>
        private IDbCommand CreateLoadCommand(IProvideDatabaseDataStoreService databaseStoreService, string loginName, Guid? userId)
        {
            // Each parameter name is "WHERE" followed by the mapped column name. The query refers
            // to parameters through ParameterName, so the SQL uses whatever name the parameter
            // service finally assigns.
            var whereClause = "WHERE";
            IDbDataParameter loginNameParameter = null;

            if (!string.IsNullOrWhiteSpace(loginName))
            {
                // The login name is sent as an NVarChar parameter and is never spliced into the
                // SQL text.
                loginNameParameter = databaseStoreService.GetDbCommandParameterService().Create($"{whereClause}{_userTable.Columns[nameof(User.LoginName)].Name}", loginName, false, parameterType: DatabaseColumnType.NVarChar);
            }

            IDbDataParameter userIdParameter = null;

            // Public callers pass exactly one of loginName and userId, so exactly one filter comes
            // before the IsActive condition.
            if (userId != null)
            {
                userIdParameter = databaseStoreService.GetDbCommandParameterService().Create($"{whereClause}{_userTable.Columns[nameof(User.Id)].Name}", userId, false, parameterType: DatabaseColumnType.UniqueIdentifier);
            }

            // The aliases keep column references unambiguous across the three joined tables, whose
            // Id columns are all referenced.
            var userTableAlias = "U";
            var profileTableAlias = "P";
            var profileHierarchyLevelAlias = "PH";
            var query = new StringBuilder();
            query.Append(" SELECT ");
            // Each column is aliased to a DtoAuthorizationInformation property name, so the result
            // columns carry the names of the DTO properties the entity provider fills.
            query.Append($"  {userTableAlias}.{_userTable.Columns[nameof(User.Id)].Name}            AS {nameof(DtoAuthorizationInformation.UserId)}");
            query.Append($", {userTableAlias}.{_userTable.Columns[nameof(User.LoginName)].Name}     AS {nameof(DtoAuthorizationInformation.LoginName)}");
            query.Append($", {userTableAlias}.{_userTable.Columns[nameof(User.Password)].Name}      AS {nameof(DtoAuthorizationInformation.EncryptedPassword)}");
            query.Append($", {userTableAlias}.{_userTable.Columns[nameof(User.PasswordSalt)].Name}  AS {nameof(DtoAuthorizationInformation.PasswordSalt)}");
            query.Append($", {userTableAlias}.{_userTable.Columns[nameof(User.FailedLogins)].Name}  AS {nameof(DtoAuthorizationInformation.LoginAttempts)}");
            query.Append($", {userTableAlias}.{_userTable.Columns[nameof(User.LockTimestamp)].Name} AS {nameof(DtoAuthorizationInformation.UserLockTimeStamp)}");
            query.Append($", {userTableAlias}.{_userTable.Columns[nameof(User.Language)].Name}      AS {nameof(DtoAuthorizationInformation.Language)}");
            query.Append($", {userTableAlias}.{_userTable.Columns[nameof(User.ProfileId)].Name}     AS {nameof(DtoAuthorizationInformation.ProfileId)}");
            query.Append($", {userTableAlias}.{_userTable.Columns[nameof(User.Forename)].Name}      AS {nameof(DtoAuthorizationInformation.UserForename)}");
            query.Append($", {userTableAlias}.{_userTable.Columns[nameof(User.Surname)].Name}       AS {nameof(DtoAuthorizationInformation.UserSurname)}");
            query.Append($", {profileTableAlias}.{_profileTable.Columns[nameof(UserProfile.Name)].Name} AS {nameof(DtoAuthorizationInformation.ProfileName)}");
            query.Append($", {profileHierarchyLevelAlias}.{_profileHierarchyTable.Columns[nameof(UserProfileHierarchyLevel.Level)].Name} AS {nameof(DtoAuthorizationInformation.UserProfileHierarchyLevel)}");
            query.Append($" FROM      [{_userTable.Name}] as {userTableAlias}");
            // Left joins keep users without a profile or without a hierarchy level; for them,
            // ProfileName and UserProfileHierarchyLevel come back as null.
            query.Append($" LEFT JOIN [{_profileTable.Name}] as {profileTableAlias}");
            query.Append($"        ON {profileTableAlias}.{_profileTable.Columns[nameof(UserProfile.Id)].Name} = {userTableAlias}.{_userTable.Columns[nameof(User.ProfileId)].Name}");
            query.Append($" LEFT JOIN [{_profileHierarchyTable.Name}] as {profileHierarchyLevelAlias}");
            query.Append($"        ON {profileHierarchyLevelAlias}.{_profileHierarchyTable.Columns[nameof(UserProfileHierarchyLevel.Id)].Name} = {profileTableAlias}.{_profileTable.Columns[nameof(UserProfile.UserProfileHierarchyLevelId)].Name}");

            var whereOrAnd = "WHERE";

            if (loginNameParameter != null)
            {
                query.Append($" {whereOrAnd} {userTableAlias}.{_userTable.Columns[nameof(User.LoginName)].Name} = {loginNameParameter.ParameterName}");
                whereOrAnd = " AND ";
            }

            if (userIdParameter != null)
            {
                query.Append($" {whereOrAnd} {userTableAlias}.{_userTable.Columns[nameof(User.Id)].Name} = {userIdParameter.ParameterName}");
                whereOrAnd = " AND ";
            }

            // The IsActive check is always appended last, so neither lookup ever returns an
            // inactive user.
            query.Append($"{whereOrAnd} {userTableAlias}.{_userTable.Columns[nameof(User.IsActive)].Name} = 1");

            // The assembled text passes through the string service's TrimWhiteSpaces before the
            // command is created.
            var finalQuery = _stringService.TrimWhiteSpaces(query.ToString());
            var command = databaseStoreService.GetDbCommandCreationService().Create(finalQuery, CommandType.Text, null, null);

            if (loginNameParameter != null)
            {
                // Parameters are attached after the command exists. The null-conditional skips the
                // add when the command has no parameter collection.
                command.Parameters?.Add(loginNameParameter);
            }

            if (userIdParameter != null)
            {
                command.Parameters?.Add(userIdParameter);
            }

            // The store assigns its transaction or connection to the command before the command is
            // returned for execution.
            databaseStoreService.AssignTransactionOrConnection(command);
            return command;
        }

        /// <summary>
        /// Initializes the data-access service.
        /// </summary>
        private void Initialize()
        {
            // Fast path that skips locking once the tables are cached.
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                // Rechecked inside the lock because another thread may have finished
                // initialization while this one waited.
                if (_isInitialized)
                {
                    return;
                }

                _userTable = _schemaInformationService[typeof(User)];
                _profileTable = _schemaInformationService[typeof(UserProfile)];
                _profileHierarchyTable = _schemaInformationService[typeof(UserProfileHierarchyLevel)];

                // Set only after all three tables are assigned, so a reader that sees true finds
                // them populated.
                _isInitialized = true;
            }
        }
    }
}
