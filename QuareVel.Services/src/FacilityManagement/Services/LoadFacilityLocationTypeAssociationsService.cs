/*
 * Loads the location type associations of one facility, optionally only those with active location
 * types, in a sync and an async form. Each call fetches a data store from the factory, opens it
 * with Start and reads the associations through the data access service. It then commits and
 * returns them unchanged. Any exception is rolled back, logged and rethrown, with no conversion to
 * a message id.
 */
namespace QuareVel.FacilityManagement.Services;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using DataAccessLayer.Contracts.FacilityManagement.Services;
using DataStore.Contracts.Services;
using FacilityManagement.Contracts.Services;
using Model;
using Constants = Constants;
using Logger.Contracts.Services;

internal class LoadFacilityLocationTypeAssociationsService(
    ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
    ILoadFacilityLocationTypeAssociationListDataAccessService loadFacilityLocationTypeAssociationListDataAccessService)
    : ILoadFacilityLocationTypeAssociationListService
{
    private readonly ILogger _logger = (logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService))).Create(Constants.LoggerName);
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
    private readonly ILoadFacilityLocationTypeAssociationListDataAccessService _loadFacilityLocationTypeAssociationListDataAccessService = loadFacilityLocationTypeAssociationListDataAccessService ?? throw new ArgumentNullException(nameof(loadFacilityLocationTypeAssociationListDataAccessService));

    /// <summary>
    /// facilityId is not checked for Guid.Empty here; it is passed straight to the data access
    /// service together with the active-only flag.
    /// </summary>
    public IEnumerable<FacilityLocationTypeAssociation> Load(Guid facilityId, bool loadActiveLocationTypesOnly)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // As in LoadFacilitiesService, a read opens the store with Start, not
            // StartTransaction.
            databaseStoreService.Start();

            var result = _loadFacilityLocationTypeAssociationListDataAccessService.LoadFacilityLocationTypeAssociations(facilityId, loadActiveLocationTypesOnly);

            databaseStoreService.Commit();

            return result;
        }
        catch (Exception ex)
        {
            // Rollback runs before logging. The log message does not include facilityId, so the
            // logged exception is the only detail recorded about the failed load.
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while loading complete FacilityLocationTypeAssociation list.");
            throw;
        }
    }

    public async Task<IEnumerable<FacilityLocationTypeAssociation>> LoadAsync(Guid facilityId,
        bool loadActiveLocationTypesOnly, CancellationToken cancellationToken)
    {
        // Same steps as Load. The token reaches only the data access call, and a cancellation
        // exception from it goes through the same rollback, log and rethrow.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.Start();

            var result = await _loadFacilityLocationTypeAssociationListDataAccessService
                .LoadFacilityLocationTypeAssociationsAsync(facilityId, loadActiveLocationTypesOnly, cancellationToken);

            databaseStoreService.Commit();

            return result;
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while loading complete FacilityLocationTypeAssociation list async.");
            throw;
        }
    }
}
