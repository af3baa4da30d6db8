using QuareVel.SiteManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.SiteManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change a <see cref="Site"/>.
    /// </summary>
    // ######################################################################
    public interface IChangeSiteDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="Site"/>.
        /// </summary>
        // ######################################################################
        void ChangeSite(Site site);

        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="Site"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task ChangeSiteAsync(Site site, CancellationToken cancellationToken);
    }
}
