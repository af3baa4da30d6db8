using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to get the IDs of the existing user profiles.
    /// </summary>
    // ######################################################################
    public interface IVerifyUserProfileExistenceDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the IDs of all user profiles.
        /// </summary>
        // ######################################################################
        HashSet<Guid> GetProfileIds();

        // ######################################################################
        /// <summary>
        /// This method loads the IDs of all user profiles asynchronously.
        /// </summary>
        // ######################################################################
        Task<HashSet<Guid>> GetProfileIdsAsync(CancellationToken cancellationToken);
    }
}
