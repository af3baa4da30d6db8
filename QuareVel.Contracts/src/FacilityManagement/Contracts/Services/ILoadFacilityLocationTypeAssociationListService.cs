using QuareVel.FacilityManagement.Model;

namespace QuareVel.FacilityManagement.Contracts.Services
{
    /// <summary>
    /// Defines facility location type association list load service.
    /// </summary>
    public interface ILoadFacilityLocationTypeAssociationListService
    {
        /// <summary>
        /// Loads facility location type association list from the data store.
        /// </summary>
        /// <param name="facilityId">Facility identifier.</param>
        /// <param name="loadActiveLocationTypesOnly">Flag to load active location types only.</param>
        IEnumerable<FacilityLocationTypeAssociation> Load(Guid facilityId, bool loadActiveLocationTypesOnly);

        /// <summary>
        /// Loads facility location type association list from the data store.
        /// </summary>
        /// <param name="facilityId">Facility identifier.</param>
        /// <param name="loadActiveLocationTypesOnly">Flag to load active location types only.</param>
        Task<IEnumerable<FacilityLocationTypeAssociation>> LoadAsync(Guid facilityId, bool loadActiveLocationTypesOnly, CancellationToken cancellationToken);
    }
}
