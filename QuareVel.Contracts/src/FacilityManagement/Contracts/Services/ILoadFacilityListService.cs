using QuareVel.FacilityManagement.Model;

namespace QuareVel.FacilityManagement.Contracts.Services
{
    /// <summary>
    /// Defines facility list load service.
    /// </summary>
    public interface ILoadFacilityListService
    {
        /// <summary>
        /// Loads facility list from the data store.
        /// </summary>
        /// <param name="loadActiveFacilitiesOnly">Flag to load active facilities only</param>
        IEnumerable<Facility> Load(bool loadActiveFacilitiesOnly);

        /// <summary>
        /// Loads facility list from the data store.
        /// </summary>
        /// <param name="loadActiveFacilitiesOnly">Flag to load active facilities only</param>
        Task<IEnumerable<Facility>> LoadAsync(bool loadActiveFacilitiesOnly, CancellationToken cancellationToken);
    }
}
