/*
 * Reads facility data and facility location type associations through injected loader services,
 * and removes instrument associations for a facility through a data access service. Each public
 * method makes its own loader or delete call, so nothing is kept between calls except the three
 * services set at construction. GetAll and GetLocationTypesMap can be chained: the facility list
 * from one feeds the other, which makes one association load per facility.
 */
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations;
using QuareVel.FacilityManagement.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Database;

namespace PATH.DataExchange.PRISARIA.England.Services.Database;

internal class FacilityManagementService : IProvideFacilityManagementService
{
    // services
    private readonly ILoadFacilityListService _loadFacilityListService;
    private readonly ILoadFacilityLocationTypeAssociationListService _loadFacilityLocationTypeAssociationListService;
    private readonly IDeleteInstrumentFacilityAssociationDataAccessService _deleteInstrumentFacilityAssociationDataAccessService;

    public FacilityManagementService(
        ILoadFacilityListService loadFacilityListService,
        ILoadFacilityLocationTypeAssociationListService loadFacilityLocationTypeAssociationListService,
        IDeleteInstrumentFacilityAssociationDataAccessService deleteInstrumentFacilityAssociationDataAccessService)
    {
        // Each dependency is checked here, so a missing service fails at construction rather than
        // at first use.
        _loadFacilityListService = loadFacilityListService ?? throw new ArgumentNullException(nameof(loadFacilityListService));
        _loadFacilityLocationTypeAssociationListService = loadFacilityLocationTypeAssociationListService ?? throw new ArgumentNullException(nameof(loadFacilityLocationTypeAssociationListService));
        _deleteInstrumentFacilityAssociationDataAccessService = deleteInstrumentFacilityAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deleteInstrumentFacilityAssociationDataAccessService));
    }

    public List<QuareVel.FacilityManagement.Model.Facility> GetAll()
    {
        var facilities = _loadFacilityListService.Load(false);
        return facilities.ToList();
    }

    /// <summary>
    /// As an iterator, this runs the load only when the result is first enumerated, not when the
    /// method is called, and runs it again on each new enumeration. Null facilities and those
    /// without a SiteId are skipped.
    /// </summary>
    public IEnumerable<(Guid, string, Guid)> GetCodesAndSiteIds()
    {
        var loadedFacilities = _loadFacilityListService.Load(false);
        foreach (var facility in loadedFacilities.ToList())
        {
            if (facility != null && facility.SiteId.HasValue)
            {
                yield return (facility.Id, facility.Code, facility.SiteId.Value);
            }
        }
    }

    public int CountLocationTypes(Guid facilityId)
    {
        var associations = _loadFacilityLocationTypeAssociationListService.Load(facilityId, false);
        return associations.Count();
    }

    public IReadOnlyDictionary<Guid, List<QuareVel.FacilityManagement.Model.FacilityLocationTypeAssociation>> GetLocationTypesMap(List<QuareVel.FacilityManagement.Model.Facility> facilities)
    {
        var map = new Dictionary<Guid, List<QuareVel.FacilityManagement.Model.FacilityLocationTypeAssociation>>();
        foreach (var facility in facilities)
        {
            var id = facility.Id;
            // Indexer assignment means a facility Id that repeats in the input replaces the
            // earlier entry instead of throwing, and each facility costs one load call.
            map[id] = _loadFacilityLocationTypeAssociationListService.Load(id, false).ToList();
        }
        return map;
    }

    public void RemoveInstrumentAssociations(Guid facilityId)
    {
        _deleteInstrumentFacilityAssociationDataAccessService.DeleteInstrumentFacilityAssociationsByFacilityId(facilityId);
    }
}
