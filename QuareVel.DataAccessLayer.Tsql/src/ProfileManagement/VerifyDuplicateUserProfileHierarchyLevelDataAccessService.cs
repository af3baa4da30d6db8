using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;

using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement
{
    /// <summary>
    ///   Implementation of <see cref="IVerifyDuplicateUserProfileHierarchyLevelDataAccessService"/> using SQL databases.
    /// </summary>
    internal class VerifyDuplicateUserProfileHierarchyLevelDataAccessService : IVerifyDuplicateUserProfileHierarchyLevelDataAccessService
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
        ///   The service to provide schema information.
        /// </summary>
        private readonly IProvideSchemaInformationService _schemaInformationService;

        /// <summary>
        ///   The service to provide functionality to work with strings.
        /// </summary>
        private readonly IProvideStringExtensionsService _stringService;

        /// <summary>
        ///   The <see cref="IDatabaseTable"/> that represents the <see cref="UserProfileHierarchyLevel"/>.
        /// </summary>
        private IDatabaseTable _userProfileHierarchyLevelTable;

        /// <summary>
        ///   Flag to indicate, if the service has completed its initialization.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        ///   Object for locking the initialization.
        /// </summary>
        private readonly object _initializationLocker = new object();

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the
        ///   <see cref="VerifyDuplicateUserProfileHierarchyLevelDataAccessService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The service for creating loggers.</param>
        /// <param name="dataStoreFactoryService">A service for providing support for data stores.</param>
        /// <param name="typeResolverService">The service for resolving instances of abstraction at runtime.</param>
        /// <param name="stringService">The service to provide functionality to work with strings.</param>
        public VerifyDuplicateUserProfileHierarchyLevelDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService
                                                                         , ITypeResolverService typeResolverService, IProvideStringExtensionsService stringService)
        {
            // typeResolverService is checked first because it is used directly below and never
            // stored.
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _stringService = stringService ?? throw new ArgumentNullException(nameof(stringService));

            // The schema service is resolved once here, but the table description is read lazily
            // in Initialize, on first query.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region IVerifyDuplicateUserProfileHierarchyLevelDataAccessService implementation

        /// <summary>
        ///   Verifies if the given user profile is configured twice or more.
        /// </summary>
        /// <param name="profileHierarchyLevel">The profile hierarchy level to verify.</param>
        /// <returns>
        ///   <c>True</c> if the user profile is configured more than once; otherwise <c>false</c>
        /// </returns>
        public bool IsUserProfileHierarchyLevelDuplicate(int profileHierarchyLevel)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Initialize must run before GetQueryCommand, which reads
                // _userProfileHierarchyLevelTable and would fail on null without it.
                Initialize();

                IDbCommand getIsUserProfileHierarchyLevelDuplicateCommand = GetQueryCommand(databaseStoreService, profileHierarchyLevel);

                IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();
                // A null scalar result counts as zero. Only a count above one is a duplicate, so a
                // single active row with this level, such as the one being checked, is not
                // reported.
                int profileHierarchyLevelCount = (int?) dbCommandExecutionService.ExecuteScalar(getIsUserProfileHierarchyLevelDuplicateCommand) ?? 0;

                return profileHierarchyLevelCount > 1;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while querying number of UserProfileHierarchyLevel by level.");
                throw;
            }
        }

        /// <summary>
        ///   Verifies if the given user profile is configured twice or more.
        /// </summary>
        /// <param name="profileHierarchyLevel">The profile hierarchy level to verify.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> to observe while waiting for the task to complete.</param>
        /// <returns>
        ///   <c>True</c> if the user profile is configured more than once; otherwise <c>false</c>
        /// </returns>
        public async Task<bool> IsUserProfileHierarchyLevelDuplicateAsync(int profileHierarchyLevel, CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                Initialize();

                IDbCommand getIsUserProfileHierarchyLevelDuplicateCommand = GetQueryCommand(databaseStoreService, profileHierarchyLevel);

                IExecuteDbCommandService dbCommandExecutionService = databaseStoreService.GetDbCommandExecutionService();
                int profileHierarchyLevelCount = (int?) await dbCommandExecutionService.ExecuteScalarAsync(getIsUserProfileHierarchyLevelDuplicateCommand, cancellationToken) ?? 0;

                return profileHierarchyLevelCount > 1;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while querying number of UserProfileHierarchyLevel by level (async).");
                throw;
            }
        }
        #endregion

        #region Non-public methods

        /// <summary>
        ///   Get the <see cref="IDbCommand"/> for selecting the number of <see cref="UserProfileHierarchyLevel"/>s.
        /// </summary>
        /// <param name="databaseStoreService">The <see cref="IProvideDatabaseDataStoreService"/> for database access.</param>
        /// <param name="profileHierarchyLevel">The profile hierarchy level to query</param>
        /// <returns>A new <see cref="IDbCommand"/>.</returns>
        private IDbCommand GetQueryCommand(IProvideDatabaseDataStoreService databaseStoreService, int profileHierarchyLevel)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            var parameters = new List<IDbDataParameter>();

            // Prefixing the column name with WHERE gives the parameter a name distinct from the
            // column it filters, for example WHERE plus Level.
            const string WHERE = "WHERE";
            IDbDataParameter levelParameter = databaseStoreService.GetDbCommandParameterService()
                                                                  .Create(WHERE + _userProfileHierarchyLevelTable.Columns["Level"].Name, profileHierarchyLevel, false, DatabaseColumnType.Int32);
            parameters.Add(levelParameter);

            // Only active rows are counted, so inactive levels sharing the same number never make
            // a level a duplicate.
            IDbDataParameter isActiveParameter = databaseStoreService.GetDbCommandParameterService()
                                                                     .Create(WHERE + _userProfileHierarchyLevelTable.Columns["IsActive"].Name, true, false, DatabaseColumnType.Boolean);
            parameters.Add(isActiveParameter);

            const string TABLE_ALIAS = "S";
            var commandTextBuilder = new StringBuilder();
            commandTextBuilder.Append("SELECT COUNT(*)");
            commandTextBuilder.Append($" FROM [{_userProfileHierarchyLevelTable.Name}] as {TABLE_ALIAS}");
            commandTextBuilder.Append($" WHERE {TABLE_ALIAS}.{_userProfileHierarchyLevelTable.Columns["Level"].Name} = {levelParameter.ParameterName}");
            commandTextBuilder.Append($"   AND {TABLE_ALIAS}.{_userProfileHierarchyLevelTable.Columns["IsActive"].Name} = {isActiveParameter.ParameterName}");

            // The appended fragments contain runs of spaces, such as the three before AND, which
            // TrimWhiteSpaces collapses.
            string commandText = _stringService.TrimWhiteSpaces(commandTextBuilder.ToString());

            IDbCommand getQueryCommand = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text, null, null, parameters.ToArray());
            // Connection and transaction are set by hand because this command is built from raw
            // text rather than the DML builder, so it joins the store's current transaction.
            getQueryCommand.Connection = databaseStoreService.GetDbConnection();
            getQueryCommand.Transaction = databaseStoreService.GetDbTransaction();

            return getQueryCommand;
        }

        /// <summary>
        ///   Initializes the service.
        /// </summary>
        private void Initialize()
        {
            // Prevent unnecessary entering the lock.
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                // Check, if some other thread already initialized it.
                if (_isInitialized)
                {
                    return;
                }

                _userProfileHierarchyLevelTable = _schemaInformationService[typeof(UserProfileHierarchyLevel)];

                // The flag is set only after the table is assigned, so a thread that sees it true
                // also finds the table set.
                _isInitialized = true;
            }
        }
        #endregion
    }
}
