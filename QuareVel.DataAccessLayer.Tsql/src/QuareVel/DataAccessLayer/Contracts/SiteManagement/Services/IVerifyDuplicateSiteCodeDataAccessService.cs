using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.SiteManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check on duplicates of a site code.
    /// </summary>
    // ######################################################################
    public interface IVerifyDuplicateSiteCodeDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether the site code is used by another site than <paramref name="ownerId"/>.
        /// </summary>
        // ######################################################################
        bool IsSiteCodeDuplicate(string siteCode, Guid? ownerId);

        // ######################################################################
        /// <summary>
        /// This method returns whether the site code is used by another site than <paramref name="ownerId"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsSiteCodeDuplicateAsync(string siteCode, Guid? ownerId, CancellationToken cancellationToken);
    }
}
