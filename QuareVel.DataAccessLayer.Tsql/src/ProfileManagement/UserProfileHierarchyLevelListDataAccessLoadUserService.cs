using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement
{
    /// <summary>
    ///   Data access service for loading <see cref="UserProfileHierarchyLevel"/>s.
    /// </summary>
    internal class UserProfileHierarchyLevelListDataAccessLoadUserService : ILoadUserProfileHierarchyLevelListDataAccessService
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

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="UserProfileHierarchyLevelListDataAccessLoadUserService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The service for creating loggers.</param>
        /// <param name="dataStoreFactoryService">A service for providing support for data stores.</param>
        public UserProfileHierarchyLevelListDataAccessLoadUserService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region ILoadUserProfileHierarchyLevelListDataAccessService implementation

        /// <summary>
        ///   Get a list of user profile hierarchy levels.
        /// </summary>
        /// <param name="isActive">The optional filter for active profiles.</param>
        /// <returns>A new list containing <see cref="UserProfileHierarchyLevel"/>s.</returns>
        public IEnumerable<UserProfileHierarchyLevel> LoadProfileHierarchyLevels(bool? isActive)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                // Passing null for the ID and a possibly null isActive means no Id filter, and the
                // active filter only when a value was given; null isActive returns active and
                // inactive levels alike.
                IDbCommand loadUserProfileHierarchyLevelsCommand = GetLoadProfileHierarchyLevelsCommand(databaseStoreService, null, isActive);

                IProvideEntitiesService<UserProfileHierarchyLevel> entitiesProviderService = databaseStoreService.GetEntitiesProviderService<UserProfileHierarchyLevel>();
                IEnumerable<UserProfileHierarchyLevel> userProfileHierarchyLevels = entitiesProviderService.Get(loadUserProfileHierarchyLevelsCommand);

                return userProfileHierarchyLevels;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all user profile hierarchy levels.");
                throw;
            }
        }

        /// <summary>
        ///   Get a list of user profile hierarchy levels.
        /// </summary>
        /// <param name="isActive">The optional filter for active profiles.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> to observe while waiting for the task to complete.</param>
        /// <returns>A new list containing <see cref="UserProfileHierarchyLevel"/>s.</returns>
        public async Task<IEnumerable<UserProfileHierarchyLevel>> LoadProfileHierarchyLevelsAsync(bool? isActive, CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                IDbCommand loadUserProfileHierarchyLevelsCommand = GetLoadProfileHierarchyLevelsCommand(databaseStoreService, null, isActive);

                IProvideEntitiesService<UserProfileHierarchyLevel> entitiesProviderService = databaseStoreService.GetEntitiesProviderService<UserProfileHierarchyLevel>();
                IEnumerable<UserProfileHierarchyLevel> userProfileHierarchyLevels = await entitiesProviderService.GetAsync(loadUserProfileHierarchyLevelsCommand, cancellationToken);

                return userProfileHierarchyLevels;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all user profile hierarchy levels (async).");
                throw;
            }
        }

        /// <summary>
        ///   Loads the user profile hierarchy level with the given ID.
        /// </summary>
        /// <param name="profileHierarchyLevelId">The ID of the user profile hierarchy level to load.</param>
        /// <returns>A new <see cref="UserProfileHierarchyLevel"/>.</returns>
        public UserProfileHierarchyLevel LoadProfileHierarchyLevel(Guid profileHierarchyLevelId)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                IDbCommand loadUserProfileHierarchyLevelCommand = GetLoadProfileHierarchyLevelsCommand(databaseStoreService, profileHierarchyLevelId);

                IProvideEntitiesService<UserProfileHierarchyLevel> entitiesProviderService = databaseStoreService.GetEntitiesProviderService<UserProfileHierarchyLevel>();
                // The ID filter yields at most the matching rows; FirstOrDefault returns null when
                // no level has this ID, so callers must handle a null result.
                UserProfileHierarchyLevel userProfileHierarchyLevel = entitiesProviderService.Get(loadUserProfileHierarchyLevelCommand).FirstOrDefault();

                return userProfileHierarchyLevel;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while loading user profile hierarchy level with ID: {profileHierarchyLevelId}.");
                throw;
            }
        }

        /// <summary>
        ///   Loads the user profile hierarchy level with the given ID.
        /// </summary>
        /// <param name="profileHierarchyLevelId">The ID of the user profile hierarchy level to load.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> to observe while waiting for the task to complete.</param>
        /// <returns>A new <see cref="UserProfileHierarchyLevel"/>.</returns>
        public async Task<UserProfileHierarchyLevel> LoadProfileHierarchyLevelAsync(Guid profileHierarchyLevelId, CancellationToken cancellationToken)
        {
            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                IDbCommand loadUserProfileHierarchyLevelCommand = GetLoadProfileHierarchyLevelsCommand(databaseStoreService, profileHierarchyLevelId);

                IProvideEntitiesService<UserProfileHierarchyLevel> entitiesProviderService = databaseStoreService.GetEntitiesProviderService<UserProfileHierarchyLevel>();
                // Same as the synchronous load: null is returned when no row matches the ID.
                UserProfileHierarchyLevel userProfileHierarchyLevel = (await entitiesProviderService.GetAsync(loadUserProfileHierarchyLevelCommand, cancellationToken)).FirstOrDefault();

                return userProfileHierarchyLevel;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while loading user profile hierarchy level with ID: {profileHierarchyLevelId} (async).");
                throw;
            }
        }

        #endregion

        #region Non-public methods

        /// <summary>
        ///   Gets the load <see cref="UserProfileHierarchyLevel"/> <see cref="IDbCommand"/>.
        /// </summary>
        /// <param name="databaseStoreService">The <see cref="IProvideDatabaseDataStoreService"/> for accessing database data.</param>
        /// <param name="profileHierarchyLevelId">An optional ID of the profile hierarchy level to filter for.</param>
        /// <param name="isActive">The optional filter for active/inactive profiles.</param>
        private IDbCommand GetLoadProfileHierarchyLevelsCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid? profileHierarchyLevelId = null, bool? isActive = null)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            IProvideDataManipulationCommandService<UserProfileHierarchyLevel> dmlService = databaseStoreService.GetDataManipulationService<UserProfileHierarchyLevel>();
            IProvideDataManipulationCommandService<UserProfileHierarchyLevel> useAllColumns = dmlService.UseAllColumns();
            // Each filter is added only when its value is present, so calling with both arguments
            // null selects every row of the table.
            if (profileHierarchyLevelId.HasValue)
            {
                useAllColumns = useAllColumns.WhereColumnValue(p => p.Id, profileHierarchyLevelId);
            }

            if (isActive.HasValue)
            {
                useAllColumns = useAllColumns.WhereColumnValue(p => p.IsActive, isActive);
            }

            IDbCommand loadUserProfileHierarchyLevelsCommand = useAllColumns.GetSelectCommand(databaseStoreService);

            return loadUserProfileHierarchyLevelsCommand;
        }
        #endregion
    }
}
