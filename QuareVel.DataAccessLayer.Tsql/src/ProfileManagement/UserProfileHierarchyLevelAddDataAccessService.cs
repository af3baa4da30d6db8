namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement;

using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using AdoNetCore.Contracts.Services.DataStore;
using Calendar.Contracts.Services;
using Contracts.ProfileManagement.Services;
using DataStore.Contracts.Services;
using Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;
    
/// <summary>
/// Provides a service to access the underlying data store to process add commands for user profile hierarchy levels.
/// </summary>
internal class UserProfileHierarchyLevelAddDataAccessService : IAddUserProfileHierarchyLevelDataAccessService
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UserProfileHierarchyLevelAddDataAccessService"/> class.
    /// <br/>
    /// The following services are mandatory and can be requested from the IoC container:
    /// <br/>
    /// <see cref="IProvideDataStoreFactoryService"/>.
    /// </summary>
    /// <param name="logFactoryService">
    /// The service to create loggers to collect exceptions or other important information.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// The service factory to create stores for the profiles.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <param name="dateTimeInformationService">
    /// An information service that may inform about the current time and the like.
    /// <br/>
    /// Must not be null.
    /// </param>
    public UserProfileHierarchyLevelAddDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideDateTimeInformation dateTimeInformationService)
    {
        // The logger factory is not stored; only the logger created from it is kept.
        ArgumentNullException.ThrowIfNull(logFactoryService);
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion
    #region Methods

    /// <summary>
    /// Adds the specified user profile hierarchy level to the underlying data store.
    /// </summary>
    /// <param name="userProfileHierarchyLevel">
    /// The user profile hierarchy level that shall be added to the underlying data store.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public void AddUserProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel)
    {
        ArgumentNullException.ThrowIfNull(userProfileHierarchyLevel);
        
        // The store is obtained outside the try block, so a failure there is not logged by this
        // method.
        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            // Only the unset default DateTime.MinValue is replaced by the current time, so an
            // explicit creation time is kept.
            userProfileHierarchyLevel.Created = userProfileHierarchyLevel.Created == DateTime.MinValue ? this._dateTimeInformationService.Now : userProfileHierarchyLevel.Created;
            // Modified is always stamped with the current time, even on insert.
            userProfileHierarchyLevel.Modified = this._dateTimeInformationService.Now;
            IDbCommand addProfileCommand = GetDbCommand(databaseStore, userProfileHierarchyLevel);

            // The row count is not checked; a failed insert is detected only through a provider
            // exception.
            databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(addProfileCommand);
        }
        catch (Exception e)
        {
            // The exception is logged and rethrown unchanged.
            this._logger.Error(e, "Failure while storing new user profile hierarchy level.");
            throw;
        }
    }

    /// <summary>
    /// Adds the specified user profile hierarchy level to the underlying data store asynchronously.
    /// </summary>
    /// <param name="userProfileHierarchyLevel">
    /// The user profile hierarchy level that shall be added to the underlying data store.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <param name="cancellationToken">
    /// The token that can be used to cancel the operation.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public async Task AddUserProfileHierarchyLevelAsync(UserProfileHierarchyLevel userProfileHierarchyLevel, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(userProfileHierarchyLevel);

        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            userProfileHierarchyLevel.Created = userProfileHierarchyLevel.Created == DateTime.MinValue ? this._dateTimeInformationService.Now : userProfileHierarchyLevel.Created;
            userProfileHierarchyLevel.Modified = this._dateTimeInformationService.Now;
            IDbCommand addProfileCommand = GetDbCommand(databaseStore, userProfileHierarchyLevel);

            await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(addProfileCommand, cancellationToken);
        }
        catch (Exception e)
        {
            this._logger.Error(e, "Failure while storing new user profile hierarchy level (async).");
            throw;
        }
    }

    /// <summary>
    /// Builds an INSERT over all mapped columns of the hierarchy level. Created and Modified must
    /// already be set by the caller of this helper.
    /// </summary>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, UserProfileHierarchyLevel userProfileHierarchyLevel)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);

        ArgumentNullException.ThrowIfNull(userProfileHierarchyLevel);

        var dataManipulationService = databaseStoreService.GetDataManipulationService<UserProfileHierarchyLevel>();
        IDbCommand insertCommand = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, userProfileHierarchyLevel);

        return insertCommand;
    }

    #endregion
    
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
}
