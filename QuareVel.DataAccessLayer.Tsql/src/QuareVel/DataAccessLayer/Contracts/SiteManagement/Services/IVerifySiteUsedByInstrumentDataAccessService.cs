using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.SiteManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check whether a site is used by any instrument.
    /// </summary>
    // ######################################################################
    public interface IVerifySiteUsedByInstrumentDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether any instrument references the site with the given ID.
        /// </summary>
        // ######################################################################
        bool IsSiteUsedByAnyInstrument(Guid siteId);

        // ######################################################################
        /// <summary>
        /// This method returns whether any instrument references the site with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsSiteUsedByAnyInstrumentAsync(Guid siteId, CancellationToken cancellationToken);
    }
}
