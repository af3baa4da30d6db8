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
/// Provides a service to access the underlying data store to process add commands for user profiles.
/// </summary>
internal class ProfileAddDataAccessService : IAddProfileDataAccessService
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ProfileAddDataAccessService"/> class.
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
    public ProfileAddDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideDateTimeInformation dateTimeInformationService)
    {
        // The logger factory is only used here to create the logger, so it is checked but not
        // stored.
        ArgumentNullException.ThrowIfNull(logFactoryService);
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

        // Every service in this assembly logs under the same logger name, so their failures land
        // in one place.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion
    #region Methods

    /// <summary>
    /// Adds the specified user profile to the underlying data store.
    /// </summary>
    /// <param name="profile">
    /// The user profile that shall be added to the underlying data store.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null.
    /// </exception>
    /// <exception cref="DataStore.Contracts.Model.DataStoreException">
    /// Thrown when something goes wrong within our data store (e.g. not matching input parameters).
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public void AddProfile(UserProfile profile)
    {
        ArgumentNullException.ThrowIfNull(profile);

        // The store is obtained before the try block, so a failure to get it is not logged by this
        // method.
        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            // A caller-supplied creation time is kept; only the default DateTime.MinValue is
            // replaced by the current time.
            profile.Created = profile.Created == DateTime.MinValue ? this._dateTimeInformationService.Now : profile.Created;
            // Modified is always overwritten, even for a new profile. Later change commands use
            // this value as their concurrency token, so it must match what is stored.
            profile.Modified = this._dateTimeInformationService.Now;
            IDbCommand addProfileCommand = GetDbCommand(databaseStore, profile);

            // The affected row count is ignored here; insert failures surface only as exceptions
            // from the provider.
            databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(addProfileCommand);
        }
        catch (Exception e)
        {
            // The exception is logged and then rethrown unchanged, so callers still see the
            // provider's own exception type.
            this._logger.Error(e, "Failure while storing new profile.");
            throw;
        }
    }

    /// <summary>
    /// Adds the specified user profile to the underlying data store asynchronously.
    /// </summary>
    /// <param name="profile">
    /// The user profile that shall be added to the underlying data store.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <param name="cancellationToken">
    /// The token that can be used to cancel the operation.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null.
    /// </exception>
    /// <exception cref="DataStore.Contracts.Model.DataStoreException">
    /// Thrown when something goes wrong within our data store (e.g. not matching input parameters).
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public async Task AddProfileAsync(UserProfile profile, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(profile);

        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            profile.Created = profile.Created == DateTime.MinValue ? this._dateTimeInformationService.Now : profile.Created;
            // Now is read a second time, so Created and Modified can differ slightly when Created
            // was MinValue.
            profile.Modified = this._dateTimeInformationService.Now;
            IDbCommand addProfileCommand = GetDbCommand(databaseStore, profile);

            await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(addProfileCommand, cancellationToken);
        }
        catch (Exception e)
        {
            this._logger.Error(e, "Failure while storing new profile async.");
            throw;
        }
    }

    /// <summary>
    /// Builds an INSERT over every mapped column, including Id, Created and Modified, so they must
    /// be set before this call.
    /// </summary>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, UserProfile profile)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);

        ArgumentNullException.ThrowIfNull(profile);

        var dataManipulationService = databaseStoreService.GetDataManipulationService<UserProfile>();
        IDbCommand insertCommand = dataManipulationService.UseAllColumns().GetInsertCommand(databaseStoreService, profile);
        return insertCommand;
    }

    #endregion
    
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
}
