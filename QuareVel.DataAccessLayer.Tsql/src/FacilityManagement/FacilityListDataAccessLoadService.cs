using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.FacilityManagement;

/// <summary>
/// Provides methods for getting all stored facilities from a database.
/// </summary>
internal class FacilityListDataAccessLoadService : ILoadFacilityListDataAccessService
{
    #region public methods

    /// <summary>
    /// Initializes a new instance of the <see cref="FacilityListDataAccessLoadService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The logging service used for error reporting.</param>
    /// <param name="dataStoreFactoryService">The data store factory service used to provide a database store instance.</param>
    public FacilityListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        ArgumentNullException.ThrowIfNull(logFactoryService);

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Reads all Facilities from a store and returns the objects.
    /// </summary>
    /// <param name="loadActiveFacilitiesOnly">Indicates whether to load active facilities only.</param>
    /// <returns>All Facilities that are stored in the data store.</returns>
    public IEnumerable<Facility> LoadFacilities(bool loadActiveFacilitiesOnly)
    {
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            // The command is built inside the try so that failures while building it are logged
            // too.
            var command = GetLoadFacilitiesCommand(databaseStore, loadActiveFacilitiesOnly);
            var facilityProvider = databaseStore.GetEntitiesProviderService<Facility>();

            // The provider's result is returned as is; any failure that surfaces only when the
            // sequence is enumerated happens after this method has returned and is not logged
            // here.
            return facilityProvider.Get(command);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while loading all facilities.");
            throw;
        }
    }

    /// <summary>
    /// Reads all Facilities from a store and returns the objects asynchronously.
    /// </summary>
    /// <param name="loadActiveFacilitiesOnly">Indicates whether to load active facilities only.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>All Facilities that are stored in the data store.</returns>
    public async Task<IEnumerable<Facility>> LoadFacilitiesAsync(bool loadActiveFacilitiesOnly, CancellationToken cancellationToken)
    {
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var command = GetLoadFacilitiesCommand(databaseStore, loadActiveFacilitiesOnly);
            var facilityProvider = databaseStore.GetEntitiesProviderService<Facility>();

            return await facilityProvider.GetAsync(command, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while loading all facilities async.");
            throw;
        }
    }

    /// <summary>
    /// Reads all Facilities belonging to a certain site from a store and returns the objects.
    /// </summary>
    /// <param name="siteId">Id of the site that the facilities belong to.</param>
    /// <returns>All Facilities (for the given site) that are stored in the data store.</returns>
    public IEnumerable<Facility> LoadFacilitiesBySiteId(Guid siteId)
    {
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            // Site queries never filter on activity, so inactive facilities of the site are
            // included.
            var command = GetLoadFacilitiesCommand(databaseStore, false, siteId);
            var facilityProvider = databaseStore.GetEntitiesProviderService<Facility>();

            return facilityProvider.Get(command);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading facilities with site ID \"{siteId}\".");
            throw;
        }
    }

    /// <summary>
    /// Reads all Facilities from a store and returns the objects asynchronously.
    /// </summary>
    /// <param name="siteId">Id of the site that the facilities belong to.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>All Facilities (for the given site) that are stored in the data store.</returns>
    public async Task<IEnumerable<Facility>> LoadFacilitiesBySiteIdAsync(Guid siteId, CancellationToken cancellationToken)
    {
        var databaseStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
        try
        {
            var command = GetLoadFacilitiesCommand(databaseStore, false, siteId);
            var facilityProvider = databaseStore.GetEntitiesProviderService<Facility>();

            return await facilityProvider.GetAsync(command, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading facilities with site ID \"{siteId}\" (async).");
            throw;
        }
    }

    #endregion public methods


    #region private methods

    /// <summary>
    /// Type is left out of every select, so loaded facilities never carry a value read from that
    /// column.
    /// </summary>
    private IDbCommand GetLoadFacilitiesCommand(IProvideDatabaseDataStoreService databaseStoreService, bool loadActiveFacilitiesOnly, Guid? siteId = null)
    {
        ArgumentNullException.ThrowIfNull(databaseStoreService);

        var dataManipulationService = databaseStoreService.GetDataManipulationService<Facility>();

        var dataManipulationCommand = dataManipulationService
            .UseAllColumns()
            .IgnoreColumn(f => f.Type);

        // A null site id adds no site filter; Guid.Empty is still a value and is filtered on.
        if (siteId.HasValue)
        {
            dataManipulationCommand.WhereColumnValue(f => f.SiteId, siteId);
        }

        // A facility counts as active when its Inactive column is null; any stored value marks it
        // inactive.
        if (loadActiveFacilitiesOnly)
        {
            // Filters are added to the same command object, so site and activity filters apply
            // together when both are set.
            dataManipulationCommand.WhereColumnValue(f => f.Inactive, null);
        }

        // With no site and the flag false, no filter is added and every row is selected.
        return dataManipulationCommand.GetSelectCommand(databaseStoreService);
    }

    #endregion private methods


    #region private data

    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion private data
}
