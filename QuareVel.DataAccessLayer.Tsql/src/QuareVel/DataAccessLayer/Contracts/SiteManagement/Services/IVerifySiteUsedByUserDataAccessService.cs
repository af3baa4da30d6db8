using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.SiteManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check whether a site is used by any user.
    /// </summary>
    // ######################################################################
    public interface IVerifySiteUsedByUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether any user references the site with the given ID.
        /// </summary>
        // ######################################################################
        bool IsSiteUsedByAnyUser(Guid siteId);

        // ######################################################################
        /// <summary>
        /// This method returns whether any user references the site with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsSiteUsedByAnyUserAsync(Guid siteId, CancellationToken cancellationToken);
    }
}
