using System.Collections.Generic;
using QuareVel.UserManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services.DeviceUsers
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load the users for a device by their IDs.
    /// </summary>
    // ######################################################################
    public interface ILoadDeviceUsersByIdsDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the users with the given IDs.
        /// </summary>
        // ######################################################################
        IEnumerable<User> Get(IEnumerable<Guid> userIds);

        // ######################################################################
        /// <summary>
        /// This method loads the users with the given IDs asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<User>> GetAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken);
    }
}
