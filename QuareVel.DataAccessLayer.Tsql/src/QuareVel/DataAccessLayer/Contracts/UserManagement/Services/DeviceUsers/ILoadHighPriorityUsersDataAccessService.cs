using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load the IDs of the users that are always sent to a device.
    /// </summary>
    // ######################################################################
    public interface ILoadHighPriorityUsersDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the IDs of the active high priority users.
        /// </summary>
        // ######################################################################
        IEnumerable<Guid> GetUserIds();

        // ######################################################################
        /// <summary>
        /// This method loads the IDs of the active high priority users asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<Guid>> GetUserIdsAsync(CancellationToken cancellationToken);
    }
}
