namespace QuareVel.FacilityManagement.Contracts.Services
{
    /// <summary>
    /// Defines facility delete service.
    /// </summary>
    public interface IDeleteFacilityService
    {
        /// <summary>
        /// Deletes facility from the data store.
        /// </summary>
        /// <param name="facilityId">Facility identifier.</param>
        /// <returns>Operation result.</returns>
        (bool Success, Guid? ErrorMessageId) DeleteFacility(Guid facilityId);

        /// <summary>
        /// Deletes facility from the data store.
        /// </summary>
        /// <param name="facilityId">Facility identifier.</param>
        /// <returns>Operation result.</returns>
        Task<(bool Success, Guid? ErrorMessageId)> DeleteFacilityAsync(Guid facilityId, CancellationToken cancellationToken);
    }
}
