using QuareVel.FacilityManagement.Model;

namespace QuareVel.FacilityManagement.Contracts.Services
{
    /// <summary>
    /// Defines facility location type association save service.
    /// </summary>
    public interface ISaveFacilityLocationTypeAssociationService
    {
        /// <summary>
        /// Saves facility location type association in the data store.
        /// </summary>
        /// <param name="association">Facility location type association to be saved.</param>
        /// <returns>Operation result.</returns>
        (bool IsSuccess, Guid? MessageId) AddFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association);

        /// <summary>
        /// Saves facility location type association in the data store.
        /// </summary>
        /// <param name="association">Facility location type association to be saved.</param>
        /// <returns>Operation result.</returns>
        Task<(bool IsSuccess, Guid? MessageId)> AddFacilityLocationTypeAssociationAsync(FacilityLocationTypeAssociation association, CancellationToken cancellationToken);

        /// <summary>
        /// Update facility location type association in the data store.
        /// </summary>
        /// <param name="association">Facility location type association to update.</param>
        /// <param name="oldLocationTypeId">Old location type identifier to help filtering stored association.</param>
        /// <returns>Operation result.</returns>
        (bool IsSuccess, Guid? MessageId) UpdateFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association, Guid oldLocationTypeId);

        /// <summary>
        /// Update facility location type association in the data store.
        /// </summary>
        /// <param name="association">Facility location type association to update.</param>
        /// <param name="oldLocationTypeId">Old location type identifier to help filtering stored association.</param>
        /// <returns>Operation result.</returns>
        Task<(bool IsSuccess, Guid? MessageId)> UpdateFacilityLocationTypeAssociationAsync(FacilityLocationTypeAssociation association,
                                                                       Guid oldLocationTypeId,
                                                                       CancellationToken cancellationToken);
    }
}
