using System.Collections.Generic;
using QuareVel.SiteManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.SiteManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="Site"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadSiteListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads all sites, or only the active ones.
        /// </summary>
        // ######################################################################
        IEnumerable<Site> LoadSites(bool loadActiveSitesOnly);

        // ######################################################################
        /// <summary>
        /// This method loads all sites, or only the active ones asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<Site>> LoadSitesAsync(bool loadActiveSitesOnly, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method loads the sites with the given IDs.
        /// </summary>
        // ######################################################################
        IEnumerable<Site> Load(IEnumerable<Guid> siteIds);

        // ######################################################################
        /// <summary>
        /// This method loads the sites with the given IDs asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<Site>> LoadAsync(IEnumerable<Guid> siteIds, CancellationToken cancellationToken);
    }
}
