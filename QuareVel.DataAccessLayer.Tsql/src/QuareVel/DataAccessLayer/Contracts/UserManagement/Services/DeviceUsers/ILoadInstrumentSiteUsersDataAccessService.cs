using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load the IDs of the users of an instrument's site.
    /// </summary>
    // ######################################################################
    public interface ILoadInstrumentSiteUsersDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads at most <paramref name="maxNumberOfUsers"/> IDs of active users of the site.
        /// </summary>
        // ######################################################################
        HashSet<Guid> LoadInstrumentUsersBySiteId(Guid instrumentId, Guid siteId, int maxNumberOfUsers);

        // ######################################################################
        /// <summary>
        /// This method loads at most <paramref name="maxNumberOfUsers"/> IDs of active users of the site asynchronously.
        /// </summary>
        // ######################################################################
        Task<HashSet<Guid>> LoadInstrumentUsersBySiteIdAsync(Guid instrumentId, Guid siteId, int maxNumberOfUsers, CancellationToken cancellationToken);
    }
}
