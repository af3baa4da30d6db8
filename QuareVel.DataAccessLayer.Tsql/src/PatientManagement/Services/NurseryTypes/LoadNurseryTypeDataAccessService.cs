using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.NurseryTypes;

/// <summary>
///     Represents a service to load a <see cref="NurseryType"/> from a repository.
/// </summary>
internal class LoadNurseryTypeDataAccessService: ILoadNurseryTypeDataAccessService
{
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILogger _logger;

    /// <summary>
    ///     Initializes a new instance of the <see cref="LoadNurseryTypeDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">
    /// Instance of type <see cref="ILogFactoryService" /> to create loggers for different platforms
    /// for the application globally.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// Instance of type <see cref="IProvideDataStoreFactoryService"/> to provide a repository service.<br />
    /// If the parameter is <b>null</b> an <seealso cref="ArgumentNullException" /> will be thrown.
    /// </param>
    public LoadNurseryTypeDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    ///     Loads all nursery types from the repository.
    /// </summary>
    /// <param name="isActive">
    ///   If <b>true</b> the result will only contains the active types, otherwise all types (active and inactive types).
    /// </param>
    /// <returns>
    ///     List of all nursery types.
    /// </returns>
    public IEnumerable<NurseryType> Load(bool? isActive)
    {
        // Started outside the try block, so a failure here is not logged by this method.
        IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            IDbCommand dbCommand = GetLoadCommand(dataStoreService, isActive);
            IProvideEntitiesService<NurseryType> entitiesService = dataStoreService.GetEntitiesProviderService<NurseryType>();
            // The result is returned as provided by the entities service; it may be empty when no
            // types match.
            IEnumerable<NurseryType> loadedEntities = entitiesService.Get(dbCommand);

            return loadedEntities;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while loading all nursery types.");
            throw;
        }
    }

    /// <summary>
    ///     Loads all nursery types from the repository.
    /// </summary>
    /// <param name="isActive">
    ///   If <b>true</b> the result will only contains the active types, otherwise all types (active and inactive types).
    /// </param>
    /// <param name="cancellationToken">
    ///     Instance of <see cref="CancellationToken"/> to finish the task.
    /// </param>
    /// <returns>
    ///     List of all nursery types.
    /// </returns>
    public async Task<IEnumerable<NurseryType>> LoadAsync(bool? isActive, CancellationToken cancellationToken)
    {
        IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            IDbCommand dbCommand = GetLoadCommand(dataStoreService, isActive);
            IProvideEntitiesService<NurseryType> entitiesService = dataStoreService.GetEntitiesProviderService<NurseryType>();
            IEnumerable<NurseryType> loadedEntities = await entitiesService.GetAsync(dbCommand, cancellationToken);

            return loadedEntities;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while loading all nursery types (async).");
            throw;
        }
    }

    /// <summary>
    /// Null or false for isActive both produce an unfiltered select returning active and inactive
    /// types alike.
    /// </summary>
    private IDbCommand GetLoadCommand(IProvideDatabaseDataStoreService databaseStoreService, bool? isActive = null)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        IProvideDataManipulationCommandService<NurseryType> dmlCommandService = databaseStoreService.GetDataManipulationService<NurseryType>().UseAllColumns();

        // Only true adds a filter; false does not restrict the result to inactive types.
        if (isActive.HasValue && isActive.Value)
        {
            dmlCommandService.WhereColumnValue(nt => nt.IsActive, true);
        }

        // Without a filter, the select returns every nursery type row.
        IDbCommand dbCommand = dmlCommandService.GetSelectCommand(databaseStoreService);

        return dbCommand;
    }
}
