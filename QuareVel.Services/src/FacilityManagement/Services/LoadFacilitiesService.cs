/*
 * Loads the facility list, optionally limited to active facilities, in a sync and an async form.
 * Each call fetches a data store from the factory, opens it with Start and asks the data access
 * service for the list. It then commits and returns the list as that service produced it. Any
 * exception is rolled back, logged and rethrown, and a DataStoreException is not turned into a
 * message id.
 */
namespace QuareVel.FacilityManagement.Services;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Contracts.Services;
using DataAccessLayer.Contracts.FacilityManagement.Services;
using DataStore.Contracts.Services;
using Model;
using Constants = Constants;
using Logger.Contracts.Services;

internal class LoadFacilitiesService(
    ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
    ILoadFacilityListDataAccessService loadFacilityListDataAccessService)
    : ILoadFacilityListService
{
    private readonly ILogger _logger = (logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService))).Create(Constants.LoggerName);
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
    private readonly ILoadFacilityListDataAccessService _loadFacilityListDataAccessService = loadFacilityListDataAccessService ?? throw new ArgumentNullException(nameof(loadFacilityListDataAccessService));

    /// <summary>
    /// loadActiveFacilitiesOnly is forwarded unchanged to the data access service; no filtering is
    /// done here.
    /// </summary>
    public IEnumerable<Facility> Load(bool loadActiveFacilitiesOnly)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // Start is used here rather than StartTransaction, which the delete services call
            // before writing.
            databaseStoreService.Start();

            var result = _loadFacilityListDataAccessService.LoadFacilities(loadActiveFacilitiesOnly);

            // Commit closes the unit of work after the read; an exception before it skips to the
            // rollback below.
            databaseStoreService.Commit();

            return result;
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while loading complete facility list.");
            throw;
        }
    }

    public async Task<IEnumerable<Facility>> LoadAsync(bool loadActiveFacilitiesOnly, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.Start();

            // The token is passed only to the data access call, and a cancellation exception from
            // it is logged and rethrown like any other failure.
            var result = await _loadFacilityListDataAccessService.LoadFacilitiesAsync(loadActiveFacilitiesOnly, cancellationToken);

            databaseStoreService.Commit();

            return result;
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while loading complete facility list async.");
            throw;
        }
    }
}
