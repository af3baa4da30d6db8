using QuareVel.FacilityManagement.Model;

namespace QuareVel.FacilityManagement.Contracts.Services
{
    /// <summary>
    /// Defines facility location type association delete service.
    /// </summary>
    public interface IDeleteFacilityLocationTypeAssociationService
    {
        /// <summary>
        /// Deletes facility location type association from the data store.
        /// </summary>
        /// <param name="association">Facility location type association will be deleted.</param>
        /// <returns>Operation result.</returns>
        (bool Success, Guid? ErrorMessageId) DeleteFacilityLocationTypeAssociation(FacilityLocationTypeAssociation association);

        /// <summary>
        /// Deletes facility location type association from the data store.
        /// </summary>
        /// <param name="association">Facility location type association will be deleted.</param>
        /// <returns>Operation result.</returns>
        Task<(bool Success, Guid? ErrorMessageId)> DeleteFacilityLocationTypeAssociationAsync(FacilityLocationTypeAssociation association, CancellationToken cancellationToken);

        /// <summary>
        /// Deletes all facility location type association for the provided facility.
        /// </summary>
        /// <param name="facilityId">Facility identifier.</param>
        /// <returns>Operation result.</returns>
        (bool Success, Guid? ErrorMessageId) DeleteFacilityLocationTypeAssociationByFacilityId(Guid facilityId);

        /// <summary>
        /// Deletes all facility location type association for the provided facility.
        /// </summary>
        /// <param name="facilityId">Facility identifier.</param>
        /// <returns>Operation result.</returns>
        Task<(bool Success, Guid? ErrorMessageId)> DeleteFacilityLocationTypeAssociationByFacilityIdAsync(Guid facilityId, CancellationToken cancellationToken);
    }
}
