using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load the IDs of active users whose profile has an access permission.
    /// </summary>
    // ######################################################################
    public interface ILoadUserIdsByProfileAccessPermissionService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the IDs of active users whose profile has the access permission with the given flag.
        /// </summary>
        // ######################################################################
        IEnumerable<Guid> Load(Guid accessPermission, bool hasPermission);

        // ######################################################################
        /// <summary>
        /// This method loads the IDs of active users whose profile has the access permission with the given flag asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<Guid>> LoadAsync(Guid accessPermission, bool hasPermission, CancellationToken cancellationToken);
    }
}
