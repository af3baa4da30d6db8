namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement;

using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using AdoNetCore.Contracts.Services.DataStore;
using Calendar.Contracts.Services;
using Contracts.Common;
using Contracts.ProfileManagement.Services;
using DataStore.Contracts.Model;
using DataStore.Contracts.Services;
using Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;
    
/// <summary>
/// Provides a service to access the underlying data store to process change commands for user profiles.
/// </summary>
internal class ProfileChangeDataAccessService : IChangeProfileDataAccessService
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ProfileChangeDataAccessService"/> class.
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
    /// <param name="concurrencyCheckService">
    /// The service for processing optimistic concurrency checks.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <param name="dateTimeInformationService">
    /// An information service that may inform about the current time and the like.
    /// <br/>
    /// Must not be null.
    /// </param>
    public ProfileChangeDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideUniqueEntityConcurrencyDetectionService<UserProfile> concurrencyCheckService,
        IProvideDateTimeInformation dateTimeInformationService)
    {
        // The logger factory is checked but not stored, because only the logger built from it is
        // kept.
        ArgumentNullException.ThrowIfNull(logFactoryService);
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion
    #region Methods

    /// <summary>
    /// Changes the specified user profile in the underlying data store.
    /// </summary>
    /// <param name="profile">
    /// The user profile that shall be changed within the underlying data store.
    /// <br/>
    /// Must not be null.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when a required argument is null.
    /// </exception>
    /// <exception cref="DataStore.Contracts.Model.DataStoreException">
    /// Thrown when something goes wrong within our data store (e.g. not matching input parameters).
    /// <para/>
    /// Or when the specified profile doesn't exist.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public void ChangeProfile(UserProfile profile)
    {
        ArgumentNullException.ThrowIfNull(profile);

        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            // The Modified value the caller loaded earlier is the optimistic concurrency token. It
            // must be captured before it is overwritten on the next line, or the WHERE clause
            // would look for the new time and never match.
            DateTime concurrencyCheckDate = profile.Modified;
            profile.Modified = this._dateTimeInformationService.Now;
            IDbCommand command = GetUpdateProfileCommand(databaseStore, profile, concurrencyCheckDate);

            // Zero rows means the record is gone or was changed by someone else since it was
            // loaded. The check below tells these two cases apart.
            int affectedRecords = databaseStore.GetDbCommandExecutionService().ExecuteNonQuery(command);

            ThrowExceptionIfUpdateFailed(profile, affectedRecords, concurrencyCheckDate);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException)
            && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            this._logger.Error(e, "Failure while storing profile.");
            throw;
        }
    }
    
    /// <summary>
    /// Changes the specified user profile in the underlying data store asynchronously.
    /// </summary>
    /// <param name="profile">
    /// The user profile that shall be changed within the underlying data store.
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
    /// <para/>
    /// Or when the specified profile doesn't exist.
    /// </exception>
    /// <exception cref="Exception">
    /// Thrown when something goes wrong e.g. when an SQL server is utilized as the underlying database.
    /// <br/>
    /// Please have a look at the database provider, especially its exceptions.
    /// </exception>
    public async Task ChangeProfileAsync(UserProfile profile, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(profile);

        IProvideDatabaseDataStoreService databaseStore =
            this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            DateTime concurrencyCheckDate = profile.Modified;
            profile.Modified = this._dateTimeInformationService.Now;
            IDbCommand command = GetUpdateProfileCommand(databaseStore, profile, concurrencyCheckDate);

            int affectedRecords = await databaseStore.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
            
            ThrowExceptionIfUpdateFailed(profile, affectedRecords, concurrencyCheckDate);
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException)
                && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            this._logger.Error(e, "Failure while storing profile async.");
            throw;
        }
    }
    
    /// <summary>
    /// Id and Created are left out of the SET list, so an update never changes identity or creation
    /// time. The row must match both the Id and the previous Modified value.
    /// </summary>
    private static IDbCommand GetUpdateProfileCommand(IProvideDatabaseDataStoreService databaseStoreService, UserProfile profile, DateTime concurrencyCheckDate)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);

        ArgumentNullException.ThrowIfNull(profile);

        var dataManipulationService = databaseStoreService.GetDataManipulationService<UserProfile>();
        IDbCommand updateCommand = dataManipulationService.UseAllColumns()
                .IgnoreColumn(up => up.Id)
                .IgnoreColumn(up => up.Created)
                .WhereColumnValue(up => up.Id, profile.Id)
                .WhereColumnValue(up => up.Modified, concurrencyCheckDate)
                .GetUpdateCommand(databaseStoreService, profile);

        return updateCommand;
    }

    /// <summary>
    /// Maps the affected row count to an outcome. Exactly 1 means success. 0 means a concurrency
    /// conflict or a missing record. More than 1 throws, and that exception is not logged.
    /// </summary>
    private void ThrowExceptionIfUpdateFailed(UserProfile profile, int affectedRecords, DateTime concurrencyCheckDate)
    {
        // A negative count is not expected from an UPDATE, so it is rejected as out of range.
        if (affectedRecords < 0)
            throw new ArgumentOutOfRangeException(nameof(affectedRecords));
        
        if (affectedRecords == 0)
        {
            Exception exception;
            // This is a second query after the failed update. It decides whether the row still
            // exists with a different Modified value, which is reported as a conflict.
            if (this._concurrencyCheckService.HasConcurrencyIssue(profile, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
            {
                exception = new DataStoreConcurrencyException();
            }
            else
            {
                exception = new DataStoreException("The record that shall be updated doesn't exist.");
            }

            // The exception is logged here because the catch filter in the caller skips both
            // DataStore exception types.
            this._logger.Error(exception);
            throw exception;
        }

        if (affectedRecords > 1)
        {
            // This is reached only if Id does not identify a single row. By that point the update
            // has already been applied to all the matching rows.
            throw new DataStoreException("Multiple records have been updated instead of one record only!");
        }
    }

    #endregion
    
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideUniqueEntityConcurrencyDetectionService<UserProfile> _concurrencyCheckService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
}
