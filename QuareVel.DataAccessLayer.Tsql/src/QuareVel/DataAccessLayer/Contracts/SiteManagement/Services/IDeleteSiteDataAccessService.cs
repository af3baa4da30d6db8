using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.SiteManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete a site.
    /// </summary>
    // ######################################################################
    public interface IDeleteSiteDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes the site with the given ID.
        /// </summary>
        // ######################################################################
        void DeleteSite(Guid siteId);

        // ######################################################################
        /// <summary>
        /// This method deletes the site with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteSiteAsync(Guid siteId, CancellationToken cancellationToken);
    }
}
