namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement;

using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using AdoNetCore.Contracts.Services.DataStore;
using Contracts.ProfileManagement.Services;
using DataStore.Contracts.Model;
using DataStore.Contracts.Services;
using Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;
    
/// <summary>
/// Provides a service to access the underlying data store to process deletion commands for user profiles.
/// </summary>
internal class ProfileDeleteDataAccessService : IDeleteProfileDataAccessService
{

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ProfileDeleteDataAccessService"/> class.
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
    public ProfileDeleteDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The logger factory is only used to create the logger and is not kept.
        ArgumentNullException.ThrowIfNull(logFactoryService);
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Deletes a user profile with the specified profile ID from the underlying data store.
    /// </summary>
    /// <param name="profileId">
    /// The ID of the user profile that shall be deleted from the underlying data store.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null (String.Empty is for strings also applicable).
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Thrown when the profile ID is an empty GUID.
    /// </exception>
    /// <exception cref="DataStore.Contracts.Model.DataStoreException">
    /// Thrown when records could not be deleted within our data store.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public void DeleteProfile(Guid profileId)
    {
        // An empty GUID is rejected before the store is started, so no command is built for it.
        // This check throws before the try block and is not logged.
        if (profileId == Guid.Empty)
            throw new ArgumentOutOfRangeException(nameof(profileId));
        
        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            IDbCommand deleteCommand = GetDeleteProfileCommand(databaseStore, profileId);

            int affectedRows = databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(deleteCommand);

            // Anything other than exactly one deleted row is treated as a failure, including an ID
            // that does not exist (0 rows).
            if (affectedRows != 1)
            {
                throw new DataStoreException("Profile could not be deleted");
            }
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException))
        {
            this._logger.Error(e, $"Failure while deleting profile with ID \"{profileId}\".");
            throw;
        }
    }

    /// <summary>
    /// Deletes the user profile with the specified profile ID from the underlying data store asynchronously.
    /// </summary>
    /// <param name="profileId">
    /// The ID of the user profile that shall be deleted from the underlying data store.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <param name="cancellationToken">
    /// The token that can be used to cancel the operation.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null (String.Empty is for strings also applicable).
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Thrown when the profile ID is an empty GUID.
    /// </exception>
    /// <exception cref="DataStore.Contracts.Model.DataStoreException">
    /// Thrown when records could not be deleted within our data store.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public async Task DeleteProfileAsync(Guid profileId, CancellationToken cancellationToken)
    {
        if (profileId == Guid.Empty)
            throw new ArgumentOutOfRangeException(nameof(profileId));
        
        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            IDbCommand deleteCommand = GetDeleteProfileCommand(databaseStore, profileId);

            int affectedRows = await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(deleteCommand, cancellationToken);

            if (affectedRows != 1)
            {
                throw new DataStoreException("Profile could not be deleted");
            }
        }
        catch (Exception e)
        {
            this._logger.Error(e, $"Failure while deleting profile with ID \"{profileId}\" async.");
            throw;
        }
    }

    private static IDbCommand GetDeleteProfileCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid profileId)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);

        // This repeats the public methods' check, so the helper cannot build a DELETE filtered on
        // an empty ID.
        if (profileId == Guid.Empty)
            throw new ArgumentOutOfRangeException(nameof(profileId));

        var dataManipulationService = databaseStoreService.GetDataManipulationService<UserProfile>();
        // The DELETE is always filtered by Id, so it never runs without a WHERE clause.
        IDbCommand deleteCommand = dataManipulationService
                .WhereColumnValue(up => up.Id, profileId)
                .GetDeleteCommand(databaseStoreService);
        return deleteCommand;
    }

    #endregion

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
}
