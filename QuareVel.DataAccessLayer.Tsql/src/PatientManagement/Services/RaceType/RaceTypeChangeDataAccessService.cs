/*
 * Updates an existing race type row in the configurations data store with an optimistic
 * concurrency check on its Modified value. ChangeRaceType and ChangeRaceTypeAsync capture the old
 * Modified value and stamp a new one. They then build the update through GetUpdateSiteCommand, run
 * it, and pass the affected-row count to ThrowExceptionIfUpdateFailed. When no row is affected,
 * the concurrency detection service decides whether a concurrency exception or a missing-record
 * exception is thrown. Other failures are logged without the record's ID and rethrown.
 */
namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.RaceType;

using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;

/// <summary>
///     The class represents the service that provides race type data change functionality.
/// </summary>
/// <remarks>
///     <para>
///         This class is thread-safe.
///     </para>
/// </remarks>
/// <threadsafety static="true" instance="true" />
internal class RaceTypeChangeDataAccessService : IChangeRaceTypeDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Consulted only after an update that touched no rows, to decide which exception describes the
    /// failure.
    /// </summary>
    private readonly IProvideUniqueEntityConcurrencyDetectionService<QuareVel.PatientManagement.Model.RaceType> _concurrencyCheckService;
    /// <summary>
    /// Source of the new Modified stamp written on each change.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    public RaceTypeChangeDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvideUniqueEntityConcurrencyDetectionService<QuareVel.PatientManagement.Model.RaceType> concurrencyCheckService,
        IProvideDateTimeInformation dateTimeInformationService)
    {
        // The log factory is only used once to create the logger and is not kept, so it is checked
        // on its own.
        if (logFactoryService == null)
        {
            throw new System.ArgumentNullException(nameof(logFactoryService));
        }

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
        this._concurrencyCheckService = concurrencyCheckService ?? throw new System.ArgumentNullException(nameof(concurrencyCheckService));
        this._dateTimeInformationService = dateTimeInformationService ?? throw new System.ArgumentNullException(nameof(dateTimeInformationService));
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region IChangeRaceTypeDataAccessService

    /// <inheritdoc cref="IChangeRaceTypeDataAccessService.ChangeRaceType" />
    public void ChangeRaceType(QuareVel.PatientManagement.Model.RaceType raceType)
    {
        // Checked before the store is obtained, so a null race type fails without touching the
        // data store and without a log entry.
        if (raceType == null)
        {
            throw new System.ArgumentNullException(nameof(raceType));
        }

        // Uses the configurations store key, unlike the patient services; the concurrency check
        // below must use the same key.
        IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // The Modified value as loaded is saved first, because the update must match it.
            // Example: loaded with 09:00 and changed elsewhere at 09:30, the WHERE Modified =
            // 09:00 condition matches no row.
            System.DateTime concurrencyCheckDate = raceType.Modified;
            // The new stamp goes into the race type object and therefore into the SET values. The
            // object keeps it even if the update fails afterwards.
            raceType.Modified = this._dateTimeInformationService.Now;

            System.Data.IDbCommand dbCommand = GetUpdateSiteCommand(databaseStoreService, raceType, concurrencyCheckDate);

            // The row count returned by the non-query is what decides success below.
            int affectedRecords = databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
            // Anything other than exactly one affected row raises an exception from this call.
            this.ThrowExceptionIfUpdateFailed(raceType, affectedRecords, concurrencyCheckDate);
        }
        catch (System.Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            this._logger.Error(e, "Failure while storing race type.");
            throw;
        }
    }

    /// <inheritdoc cref="IChangeRaceTypeDataAccessService.ChangeRaceTypeAsync" />
    public async System.Threading.Tasks.Task ChangeRaceTypeAsync(QuareVel.PatientManagement.Model.RaceType raceType, System.Threading.CancellationToken cancellationToken)
    {
        if (raceType == null)
        {
            throw new System.ArgumentNullException(nameof(raceType));
        }

        IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            System.DateTime concurrencyCheckDate = raceType.Modified;
            raceType.Modified = this._dateTimeInformationService.Now;

            System.Data.IDbCommand dbCommand = GetUpdateSiteCommand(databaseStoreService, raceType, concurrencyCheckDate);

            // Same flow as ChangeRaceType; the cancellation token is only passed to the command
            // execution.
            int affectedRecords = await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
            this.ThrowExceptionIfUpdateFailed(raceType, affectedRecords, concurrencyCheckDate);
        }
        catch (System.Exception e) when (e.GetType() != typeof(DataStoreException) && e.GetType() != typeof(DataStoreConcurrencyException))
        {
            // The log text carries no record ID, only whether the async path failed.
            this._logger.Error(e, "Failure while storing race type async.");
            throw;
        }
    }

    #endregion

    #region private methods

    /// <summary>
    ///     Gets an ADO.NET database command to change a <see cref="QuareVel.PatientManagement.Model.RaceType" />.
    /// </summary>
    /// <param name="databaseStoreService">A <see cref="IProvideDatabaseDataStoreService" /> implementation.</param>
    /// <param name="raceType">The race type to change.</param>
    /// <param name="concurrencyCheckDate">The concurrency check date.</param>
    /// <returns>An <see cref="System.Data.IDbCommand" /> that can be used to change the given race type.</returns>
    /// <exception cref="System.ArgumentNullException">
    ///     <paramref name="databaseStoreService" /> is <see langword="null" />.
    ///     <para>-or-</para>
    ///     <para><paramref name="raceType" /> is <see langword="null" />.</para>
    /// </exception>
    private static System.Data.IDbCommand GetUpdateSiteCommand(
        IProvideDatabaseDataStoreService databaseStoreService,
        QuareVel.PatientManagement.Model.RaceType raceType,
        System.DateTime? concurrencyCheckDate)
    {
        // The callers have already checked raceType, but the helper validates both of its own
        // arguments as well.
        if (databaseStoreService == null)
        {
            throw new System.ArgumentNullException(nameof(databaseStoreService));
        }

        if (raceType == null)
        {
            throw new System.ArgumentNullException(nameof(raceType));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<QuareVel.PatientManagement.Model.RaceType>();
        // Every mapped column except Id and Created is updated. The WHERE clause matches the row's
        // Id and the Modified value captured before the new stamp was set.
        System.Data.IDbCommand result = dataManipulationService
            .UseAllColumns()
            .IgnoreColumn(s => s.Id)
            .IgnoreColumn(u => u.Created)
            .WhereColumnValue(u => u.Id, raceType.Id)
            .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
            .GetUpdateCommand(databaseStoreService, raceType);

        return result;
    }

    /// <summary>
    ///     Throws an exception if the race type update failed.
    /// </summary>
    /// <param name="raceType">The race type that was subject of the failed update process.</param>
    /// <param name="affectedRecords">The number of records that were affected by the last update operation.</param>
    /// <param name="concurrencyCheckDate">The value that was used in the concurrency check.</param>
    /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="affectedRecords" /> is less than zero.</exception>
    /// <exception cref="DataStoreConcurrencyException"><paramref name="affectedRecords" /> is zero.</exception>
    private void ThrowExceptionIfUpdateFailed(QuareVel.PatientManagement.Model.RaceType raceType, int affectedRecords, System.DateTime concurrencyCheckDate)
    {
        // Negative counts are rejected as invalid, and 0 and any count above 1 are failures.
        // Exactly 1 returns without action.
        if (affectedRecords < 0)
        {
            throw new System.ArgumentOutOfRangeException(nameof(affectedRecords));
        }
        else if (affectedRecords == 0)
        {
            System.Exception e;
            // Uses the configurations store key, matching the store the update ran against. A true
            // result means the record exists but no longer matches the loaded state.
            if (this._concurrencyCheckService.HasConcurrencyIssue(raceType, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations))
            {
                e = new DataStoreConcurrencyException();
            }
            else
            {
                // A false result is treated as the record not existing.
                e = new DataStoreException("The record that shall be updated doesn't exist.");
            }

            // Logged before throwing, since the callers' catch filter does not log this exception
            // type again.
            this._logger.Error(e);
            throw e;
        }
        else if (affectedRecords > 1)
        {
            // No log entry is written here, and the callers' filter lets DataStoreException pass
            // unlogged.
            throw new DataStoreException("Multiple records have been updated instead of one record only!");
        }
    }

    #endregion
}
