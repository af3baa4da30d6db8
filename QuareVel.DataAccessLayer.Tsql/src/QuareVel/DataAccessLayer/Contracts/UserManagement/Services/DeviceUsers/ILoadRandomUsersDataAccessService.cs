using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load the IDs of further users for a device.
    /// </summary>
    // ######################################################################
    public interface ILoadRandomUsersDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads at most <paramref name="maxUsers"/> IDs of active users.
        /// </summary>
        // ######################################################################
        HashSet<Guid> Get(int maxUsers);

        // ######################################################################
        /// <summary>
        /// This method loads at most <paramref name="maxUsers"/> IDs of active users asynchronously.
        /// </summary>
        // ######################################################################
        Task<HashSet<Guid>> GetAsync(int maxUsers, CancellationToken cancellationToken);
    }
}
