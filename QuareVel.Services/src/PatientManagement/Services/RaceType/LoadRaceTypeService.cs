/*
 * Loads the race type list inside a data store unit of work. A store is taken from the factory and
 * started, the data access service reads the list filtered by isActive, and the store is
 * committed. Any exception rolls the store back, is logged and is rethrown unchanged. Load and
 * LoadAsync follow the same steps and never return null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.RaceType;

namespace QuareVel.PatientManagement.Services.RaceType;

/// <summary>
/// Service for loading complete race type list.
/// Uses <see cref="IProvideDataStoreFactoryService" /> and <see cref="ILoadRaceTypeListDataAccessService" />.
/// </summary>
internal class LoadRaceTypeService : ILoadRaceTypeListService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadRaceTypeListDataAccessService _loadRaceTypeListDataAccessService;

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadRaceTypeService" /> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="dataStoreFactoryService">The data store factory service.</param>
    /// <param name="loadRaceTypeListDataAccessService">Service for loading complete race type list data access service.</param>
    public LoadRaceTypeService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadRaceTypeListDataAccessService loadRaceTypeListDataAccessService)
    {
        // Checked on its own because only the logger created from it is kept, on the last line of
        // the constructor.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadRaceTypeListDataAccessService = loadRaceTypeListDataAccessService ?? throw new ArgumentNullException(nameof(loadRaceTypeListDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public IEnumerable<Model.RaceType> Load(bool? isActive)
    {
        // A store is fetched from the factory on every call, and each call starts and commits the
        // store it gets.
        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            dataStoreService.Start();
            var result = _loadRaceTypeListDataAccessService.LoadRaceTypes(isActive);
            // Commit sits inside the try, so a failing commit is rolled back and logged just like
            // a failing read.
            dataStoreService.Commit();
            // A null result from data access becomes an empty array, so callers can enumerate the
            // result without a null check.
            return result ?? Array.Empty<Model.RaceType>();
        }
        catch (Exception exception)
        {
            dataStoreService.Rollback();
            _logger.Error(exception, "Failure while loading complete race type list.");
            // A bare throw keeps the original exception and stack trace for the caller after
            // logging.
            throw;
        }
    }

    public async Task<IEnumerable<Model.RaceType>> LoadAsync(bool? isActive, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        try
        {
            databaseStoreService.Start();
            // A cancellation that throws here takes the same path as any failure: rollback, error
            // log and rethrow.
            var complete = await _loadRaceTypeListDataAccessService.LoadRaceTypesAsync(isActive, cancellationToken);
            databaseStoreService.Commit();
            return complete ?? Array.Empty<Model.RaceType>();
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, "Failure while loading complete race type list async.");
            throw;
        }
    }
}
