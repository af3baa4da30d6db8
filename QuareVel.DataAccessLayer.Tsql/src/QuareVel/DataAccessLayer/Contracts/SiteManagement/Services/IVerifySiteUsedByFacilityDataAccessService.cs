using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.SiteManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check whether a site is used by any facility.
    /// </summary>
    // ######################################################################
    public interface IVerifySiteUsedByFacilityDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether any facility references the site with the given ID.
        /// </summary>
        // ######################################################################
        bool IsSiteUsedByAnyFacility(Guid siteId);

        // ######################################################################
        /// <summary>
        /// This method returns whether any facility references the site with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsSiteUsedByAnyFacilityAsync(Guid siteId, CancellationToken cancellationToken);
    }
}
