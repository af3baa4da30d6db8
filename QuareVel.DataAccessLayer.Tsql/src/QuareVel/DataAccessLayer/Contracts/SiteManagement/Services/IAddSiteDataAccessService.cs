using QuareVel.SiteManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.SiteManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add a <see cref="Site"/>.
    /// </summary>
    // ######################################################################
    public interface IAddSiteDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="Site"/>.
        /// </summary>
        // ######################################################################
        void AddSite(Site site);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="Site"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task AddSiteAsync(Site site, CancellationToken cancellationToken);
    }
}
