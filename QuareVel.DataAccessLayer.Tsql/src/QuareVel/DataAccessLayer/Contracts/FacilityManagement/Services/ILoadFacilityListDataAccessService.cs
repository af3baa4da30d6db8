using System.Collections.Generic;
using QuareVel.FacilityManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="Facility"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadFacilityListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads all facilities, or only the active ones.
        /// </summary>
        // ######################################################################
        IEnumerable<Facility> LoadFacilities(bool loadActiveFacilitiesOnly);

        // ######################################################################
        /// <summary>
        /// This method loads all facilities, or only the active ones asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<Facility>> LoadFacilitiesAsync(bool loadActiveFacilitiesOnly, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method loads the facilities of a site.
        /// </summary>
        // ######################################################################
        IEnumerable<Facility> LoadFacilitiesBySiteId(Guid siteId);

        // ######################################################################
        /// <summary>
        /// This method loads the facilities of a site asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<Facility>> LoadFacilitiesBySiteIdAsync(Guid siteId, CancellationToken cancellationToken);
    }
}
