/*
 * Loads race type records from the configurations data store, optionally filtered by their active
 * flag. LoadRaceTypes and LoadRaceTypesAsync both build a select command over all mapped columns
 * through GetLoadRaceTypesCommand. They hand it to the entities provider service, which turns the
 * result into RaceType objects. Failures inside the try block are logged and rethrown unchanged.
 */
namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.RaceType;

using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;

/// <summary>
///     The class represents the service that provides race type data load functionality.
/// </summary>
/// <remarks>
///     <para>
///         This class is thread-safe.
///     </para>
/// </remarks>
/// <threadsafety static="true" instance="true" />
internal class RaceTypeListDataAccessLoadService : ILoadRaceTypeListDataAccessService
{
    /// <summary>
    /// Created once from the log factory and used only when a load fails.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    public RaceTypeListDataAccessLoadService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The log factory is not stored, only used below to create the logger, hence its own null
        // check.
        if (logFactoryService == null)
        {
            throw new System.ArgumentNullException(nameof(logFactoryService));
        }

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #region ILoadRaceTypeListDataAccessService

    /// <inheritdoc cref="ILoadRaceTypeListDataAccessService.LoadRaceTypes" />
    public System.Collections.Generic.IEnumerable<QuareVel.PatientManagement.Model.RaceType> LoadRaceTypes(bool? isActive)
    {
        // Obtained before the try block, so exceptions while getting the data store are not logged
        // by this method.
        IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            // The isActive value decides whether the select gets a filter; see
            // GetLoadRaceTypesCommand.
            System.Data.IDbCommand dbCommand = GetLoadRaceTypesCommand(databaseStoreService, isActive);

            QuareVel.AdoNetCore.Contracts.Services.Entities.IProvideEntitiesService<QuareVel.PatientManagement.Model.RaceType> entitiesProvidingService = databaseStoreService.GetEntitiesProviderService<QuareVel.PatientManagement.Model.RaceType>();
            // The entities provider runs the command and maps the rows to RaceType instances. The
            // method returns its result without further filtering or sorting.
            System.Collections.Generic.IEnumerable<QuareVel.PatientManagement.Model.RaceType> raceTypes = entitiesProvidingService.Get(dbCommand);
            return raceTypes;
        }
        catch (System.Exception e)
        {
            // The same message is used whether or not an isActive filter was requested.
            this._logger.Error(e, "Failure while loading all race types.");
            throw;
        }
    }

    /// <inheritdoc cref="ILoadRaceTypeListDataAccessService.LoadRaceTypesAsync" />
    public async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<QuareVel.PatientManagement.Model.RaceType>> LoadRaceTypesAsync(
        bool? isActive,
        System.Threading.CancellationToken cancellationToken)
    {
        // Same store key as the synchronous path, so both read the same race type data.
        IProvideDatabaseDataStoreService databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            System.Data.IDbCommand dbCommand = GetLoadRaceTypesCommand(databaseStoreService, isActive);

            QuareVel.AdoNetCore.Contracts.Services.Entities.IProvideEntitiesService<QuareVel.PatientManagement.Model.RaceType> entitiesProvidingService = databaseStoreService.GetEntitiesProviderService<QuareVel.PatientManagement.Model.RaceType>();
            // Same steps as LoadRaceTypes; only this execution step receives the cancellation
            // token.
            System.Collections.Generic.IEnumerable<QuareVel.PatientManagement.Model.RaceType> raceTypes = await entitiesProvidingService.GetAsync(dbCommand, cancellationToken);
            return raceTypes;
        }
        catch (System.Exception e)
        {
            // A bare throw keeps the original exception and its stack trace for the caller.
            this._logger.Error(e, "Failure while loading all race types async.");
            throw;
        }
    }

    #endregion

    #region private methods

    /// <summary>
    ///     Gets a <see cref="System.Data.IDbCommand" /> for loading race type entities.
    /// </summary>
    /// <param name="databaseStoreService">The <see cref="IProvideDatabaseDataStoreService" /> implementation for database based data store services.</param>
    /// <param name="isActive">
    ///     <see langword="true" /> to only get the active record(s);
    ///     <see langword="false" /> to only get the inactive record(s;
    ///     <see langword="null" /> to get all records.
    /// </param>
    /// <returns>The command for loading race type entities.</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="databaseStoreService" /> is <see langword="null" />.</exception>
    private System.Data.IDbCommand GetLoadRaceTypesCommand(IProvideDatabaseDataStoreService databaseStoreService, bool? isActive)
    {
        if (databaseStoreService == null)
        {
            throw new System.ArgumentNullException(nameof(databaseStoreService));
        }

        // Starts with all mapped columns and no WHERE condition, so without a filter every race
        // type is selected.
        var dataManipulationService = databaseStoreService.GetDataManipulationService<QuareVel.PatientManagement.Model.RaceType>().UseAllColumns();
        // A null isActive adds no filter, and true or false adds IsActive = value. Example: false
        // returns only inactive race types, while null returns active and inactive ones together.
        if (isActive.HasValue)
        {
            // The result of this call is not kept; the select command below is built from the same
            // dataManipulationService variable.
            dataManipulationService.WhereColumnValue(rt => rt.IsActive, isActive);
        }

        // The data store service is passed in so the command is built for that store.
        System.Data.IDbCommand result = dataManipulationService.GetSelectCommand(databaseStoreService);
        return result;
    }

    #endregion
}
