using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Model;

namespace QuareVel.ResourceManagement.Services;

/// <summary>
///     Service handling the complete loading of the resource collections.
/// </summary>
public class LoadResourceSetService : ILoadResourceSetListService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadResourceSetListDataAccessService _loadResourceSetListDataAccessService;

    /// <summary>
    ///     Constructs a <see cref="LoadResourceSetService" />.
    /// </summary>
    /// <param name="logFactoryService">The log factory service, must not be null.</param>
    /// <param name="dataStoreFactoryService">The data store factory service, must not be null.</param>
    /// <param name="loadResourceSetListDataAccessService">The data access service to load the complete resource set list, must not be null.</param>
    /// <exception cref="ArgumentNullException">
    ///     If <paramref name="logFactoryService"/>, <paramref name="dataStoreFactoryService"/> or <paramref name="loadResourceSetListDataAccessService"/> is null.
    /// </exception>
    public LoadResourceSetService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadResourceSetListDataAccessService loadResourceSetListDataAccessService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadResourceSetListDataAccessService = loadResourceSetListDataAccessService ??
            throw new ArgumentNullException(nameof(loadResourceSetListDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public IEnumerable<ResourceTranslation> Load(string resourceName)
    {
        // A fresh data store service is fetched per call, so each load runs in its own unit of
        // work and nothing is shared between calls.
        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // The read runs between Start and Commit so the data access service works inside the
            // store's unit of work; any exception rolls it back before rethrowing.
            dataStoreService.Start();

            var resources = _loadResourceSetListDataAccessService.LoadResources(resourceName);

            dataStoreService.Commit();

            // The result is returned as loaded, with no copy; if it is lazily evaluated,
            // enumeration happens after Commit.
            return resources;
        }
        catch (Exception ex)
        {
            // Rollback runs before logging and rethrowing, so the caller always sees the original
            // exception with the store already reset.
            dataStoreService.Rollback();

            _logger.Error(ex, "Failure while loading complete resource set list.");

            throw;
        }
    }

    /// <inheritdoc />
    public async Task<IEnumerable<ResourceTranslation>> LoadAsync(string resourceName, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.Start();

            // Cancellation surfaces as an exception from the awaited call and takes the rollback
            // path like any other failure.
            var resources = await _loadResourceSetListDataAccessService.LoadResourcesAsync(resourceName, cancellationToken);

            databaseStoreService.Commit();

            return resources;
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();

            _logger.Error(ex, "Failure while loading complete resource set list async.");

            throw;
        }
    }
}
