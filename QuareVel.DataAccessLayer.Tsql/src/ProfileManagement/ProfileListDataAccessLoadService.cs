namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AdoNetCore.Contracts.Services.DataStore;
using AdoNetCore.Contracts.Services.Entities;
using Contracts.ProfileManagement.Services;
using DataStore.Contracts.Services;
using Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;
    
/// <summary>
/// Provides a service to access the underlying data store to process list loading commands for user profiles.
/// </summary>
internal class ProfileListDataAccessLoadService : ILoadProfileListDataAccessService
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ProfileListDataAccessLoadService"/> class.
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
    public ProfileListDataAccessLoadService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The logger factory is checked and used once to create the logger.
        ArgumentNullException.ThrowIfNull(logFactoryService);
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Loads all available user profiles from the underlying data store.
    /// </summary>
    /// <returns>
    /// An enumeration containing all available user profiles.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public IEnumerable<UserProfile> LoadProfiles()
    {
        // Getting the store happens outside the try block, so failures there are not logged by
        // this service.
        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            IDbCommand loadCommand = GetLoadProfilesCommand(databaseStore);
            IProvideEntitiesService<UserProfile> entitiesProviderService = databaseStore.GetEntitiesProviderService<UserProfile>();
            // The returned sequence is handed back as is. If the provider yields it lazily, errors
            // raised while the caller enumerates it are not caught or logged here.
            IEnumerable<UserProfile> profiles = entitiesProviderService.Get(loadCommand);

            return profiles;
        }
        catch (Exception e)
        {
            this._logger.Error(e, "Failure while loading all profiles.");
            throw;
        }
    }

    /// <summary>
    /// Loads all available user profiles from the underlying data store asynchronously.
    /// </summary>
    /// <param name="cancellationToken">
    /// The token that can be used to cancel the operation.
    /// </param>
    /// <returns>
    /// An enumeration containing all available user profiles.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public async Task<IEnumerable<UserProfile>> LoadProfilesAsync(CancellationToken cancellationToken)
    {
        // This has the same structure as LoadProfiles; only the retrieval is awaited.
        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            IDbCommand loadCommand = GetLoadProfilesCommand(databaseStore);
            IProvideEntitiesService<UserProfile> entitiesProviderService = databaseStore.GetEntitiesProviderService<UserProfile>();
            IEnumerable<UserProfile> profiles = await entitiesProviderService.GetAsync(loadCommand, cancellationToken);

            return profiles;
        }
        catch (Exception e)
        {
            this._logger.Error(e, $"Failure while loading all profiles async.");
            throw;
        }
    }

    /// <summary>
    /// Loads the profile matching the specified ID.
    /// </summary>
    /// <param name="profileId">
    /// The ID of the profile that shall be loaded from the underlying data store.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <returns>
    /// A user profile.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public UserProfile LoadProfile(Guid profileId)
    {
        // The profileId is not checked for Guid.Empty. An empty ID simply selects no row.
        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            IDbCommand loadCommand = GetLoadProfilesCommand(databaseStore, profileId);
            IProvideEntitiesService<UserProfile> entitiesProviderService = databaseStore.GetEntitiesProviderService<UserProfile>();
            // FirstOrDefault returns null when no profile has this ID, and callers must handle
            // null. If there were duplicate IDs, only the first row would be returned.
            var profile = entitiesProviderService.Get(loadCommand).FirstOrDefault();

            return profile;
        }
        catch (Exception e)
        {
            this._logger.Error(e, $"Failure while loading profile with ID: {profileId}.");
            throw;
        }
    }

    /// <summary>
    /// Loads the profile matching the specified ID from the underlying data store asynchronously.
    /// </summary>
    /// <param name="profileId">
    /// The ID of the profile that shall be loaded from the underlying data store.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <param name="cancellationToken">
    /// The token that can be used to cancel the operation.
    /// </param>
    /// <returns>
    /// A user profile.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public async Task<UserProfile> LoadProfileAsync(Guid profileId, CancellationToken cancellationToken)
    {
        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            IDbCommand loadCommand = GetLoadProfilesCommand(databaseStore, profileId);
            IProvideEntitiesService<UserProfile> entitiesProviderService = databaseStore.GetEntitiesProviderService<UserProfile>();
            // The awaited result is wrapped in parentheses so FirstOrDefault applies to the
            // sequence and not to the Task.
            var profile = (await entitiesProviderService.GetAsync(loadCommand, cancellationToken)).FirstOrDefault();

            return profile;
        }
        catch (Exception e)
        {
            this._logger.Error(e, $"Failure while loading profile with ID: {profileId} async.");
            throw;
        }
    }
    /// <summary>
    /// A null profileId selects every profile. A value adds a WHERE on Id, so all the loaders share
    /// one column mapping.
    /// </summary>
    private IDbCommand GetLoadProfilesCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid? profileId = null)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);

        var dataManipulationService = databaseStoreService.GetDataManipulationService<UserProfile>();
        dataManipulationService = dataManipulationService.UseAllColumns();

        if (profileId != null)
        {
            // The builder's return value is reassigned. The filter is only guaranteed to apply
            // through the returned instance.
            dataManipulationService = dataManipulationService.WhereColumnValue(p => p.Id, profileId);
        }
        IDbCommand selectCommand = dataManipulationService.GetSelectCommand(databaseStoreService);
        return selectCommand;
    }

    #endregion
    
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
}
