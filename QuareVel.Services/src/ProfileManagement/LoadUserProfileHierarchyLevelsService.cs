using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.ProfileManagement;

/// <summary>
/// Provides methods for loading user profile hierarchy level information from the data store.
/// </summary>
internal class LoadUserProfileHierarchyLevelsService : ILoadUserProfileHierarchyLevelListService
{
    /// <summary>
    /// Created in the constructor from the factory under Constants.LoggerName, so every message
    /// from this service is logged under the profile-management logger.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadUserProfileHierarchyLevelListDataAccessService _loadUserProfileHierarchyLevelDataAccessService;

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadUserProfileHierarchyLevelsService" /> class.
    /// </summary>
    /// <param name="logFactoryService">
    /// A service which provides access to the logging facilities to create a new
    /// <see cref="ILogger" /> instance for the specified logger.
    /// </param>
    /// <param name="dataStoreFactoryService">A service used to create new instances of a data store.</param>
    /// <param name="loadUserProfileHierarchyLevelDataAccessService">
    /// A service to access
    /// user profiles hierarchy levels in data store.
    /// </param>
    public LoadUserProfileHierarchyLevelsService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadUserProfileHierarchyLevelListDataAccessService loadUserProfileHierarchyLevelDataAccessService)
    {
        // Checked by hand instead of with a throw expression, because the factory is only used to
        // create the logger and is not kept.
        if (logFactoryService == null) {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadUserProfileHierarchyLevelDataAccessService = loadUserProfileHierarchyLevelDataAccessService ?? throw new ArgumentNullException(nameof(loadUserProfileHierarchyLevelDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Loads complete user profile hierarchy information taking into account a specific active flag.
    /// </summary>
    /// <param name="isActive">
    /// Optional flag to filter user profile hierarchy levels based on active flag. Passing null
    /// as value to the parameter results in no addition filtering by active state being applied.
    /// </param>
    /// <returns>A collection of complete user profile hierarchy level information.</returns>
    public IEnumerable<UserProfileHierarchyLevel> Load(bool? isActive)
    {
        // A data store is fetched from the factory on each call rather than held in a field, so
        // every load runs its own Start/Commit cycle.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try {
            // A read still runs inside a transaction so the access service can use it. No audit
            // trail session is passed because nothing is changed.
            databaseStoreService.Start(auditTrailSession: null);
            var hierarchyLevels = _loadUserProfileHierarchyLevelDataAccessService.LoadProfileHierarchyLevels(isActive);
            // Commit comes before the return. If the commit itself throws, the catch block still
            // rolls back and the caller gets no result.
            databaseStoreService.Commit();

            return hierarchyLevels;
        } catch (Exception loadProfileHierarchyLevelsException) {
            // Rollback runs before logging, which ends the transaction even if the logger fails.
            // The bare throw rethrows the original exception with its stack trace, so callers
            // still see the failure.
            databaseStoreService.Rollback();
            _logger.Error(loadProfileHierarchyLevelsException, $"Failure while loading complete user profile hierarchy level list.");
            throw;
        }
    }

    /// <summary>
    /// Asynchronously loads complete user profile hierarchy information taking into account a specific active
    /// flag.
    /// </summary>
    /// <param name="isActive">
    /// Optional flag to filter user profile hierarchy levels based on active flag. Passing null
    /// as value to the parameter results in no addition filtering by active state being applied.
    /// </param>
    /// <param name="cancellationToken">
    /// The <see cref="CancellationToken" /> to observe while waiting for the task to
    /// complete.
    /// </param>
    /// <returns>
    /// A task that represents the asynchronous operation. The task result contains the
    /// collection of complete user profile hierarchy level information.
    /// </returns>
    public async Task<IEnumerable<UserProfileHierarchyLevel>> LoadAsync(bool? isActive, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try {
            // Same transaction pattern as the synchronous overload. Because of the await,
            // cancellation surfaces as an exception inside the try block, so a cancelled load is
            // rolled back and logged as an error as well.
            databaseStoreService.Start(auditTrailSession: null);
            var hierarchyLevels = await _loadUserProfileHierarchyLevelDataAccessService.LoadProfileHierarchyLevelsAsync(isActive, cancellationToken);
            databaseStoreService.Commit();

            return hierarchyLevels;
        } catch (Exception loadProfileHierarchyLevelsException) {
            databaseStoreService.Rollback();
            _logger.Error(loadProfileHierarchyLevelsException, $"Failure while loading complete user profile hierarchy level list (async).");
            throw;
        }
    }

    /// <summary>
    /// Loads complete user profile hierarchy level information for a specific user profile hierarchy level, 
    /// based on a specified user profile hierarchy level ID.
    /// </summary>
    /// <param name="userProfileHierarchyLevelId">The ID of the user profile hierarchy level to load information for.</param>
    /// <returns>The user profile hierarchy level information for the specified ID, or <see langword="null"/> if no user hierarchy level profile exists for the specified ID.</returns>
    public UserProfileHierarchyLevel Load(Guid userProfileHierarchyLevelId)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try {
            databaseStoreService.Start(auditTrailSession: null);
            // A null result means no level exists for this ID. It is committed and returned as
            // null, not treated as a failure.
            var profileHierarchyLevel = _loadUserProfileHierarchyLevelDataAccessService.LoadProfileHierarchyLevel(userProfileHierarchyLevelId);
            databaseStoreService.Commit();

            return profileHierarchyLevel;
        } catch (Exception loadProfileHierarchyLevelException) {
            databaseStoreService.Rollback();
            // The ID is included in the log text so that a failed lookup can be traced to the
            // specific level that was requested.
            _logger.Error(loadProfileHierarchyLevelException, $"Failure while loading user profile hierarchy level with ID {userProfileHierarchyLevelId}.");
            throw;
        }
    }

    /// <summary>
    /// Asynchronously loads complete user profile hierarchy level information for a specific user profile hierarchy level, 
    /// based on a specified user profile hierarchy level ID.
    /// </summary>
    /// <param name="userProfileHierarchyLevelId">The ID of the user profile hierarchy level to load information for.</param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> to observe while waiting for the task to complete.</param>
    /// <returns>
    /// A task that represents the asynchronous operation. 
    /// The task result contains complete user profile hierarchy level information for the specified ID, 
    /// or <see langword="null"/> if no user hierarchy level profile exists for the specified ID.
    /// </returns>
    public async Task<UserProfileHierarchyLevel> LoadAsync(Guid userProfileHierarchyLevelId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try {
            databaseStoreService.Start(auditTrailSession: null);
            var profileHierarchyLevel = await _loadUserProfileHierarchyLevelDataAccessService.LoadProfileHierarchyLevelAsync(userProfileHierarchyLevelId, cancellationToken);
            databaseStoreService.Commit();

            return profileHierarchyLevel;
        } catch (Exception loadProfileHierarchyLevelException) {
            databaseStoreService.Rollback();
            _logger.Error(loadProfileHierarchyLevelException, $"Failure while loading user profile hierarchy level with ID {userProfileHierarchyLevelId} (async).");
            throw;
        }
    }
}
