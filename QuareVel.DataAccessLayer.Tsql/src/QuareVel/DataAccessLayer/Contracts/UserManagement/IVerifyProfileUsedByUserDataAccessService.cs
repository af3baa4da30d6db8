using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check whether a profile is used by any user.
    /// </summary>
    // ######################################################################
    public interface IVerifyProfileUsedByUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether any user references the profile with the given ID.
        /// </summary>
        // ######################################################################
        bool IsProfileUsedByAnyUser(Guid profileId);

        // ######################################################################
        /// <summary>
        /// This method returns whether any user references the profile with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsProfileUsedByAnyUserAsync(Guid profileId, CancellationToken cancellationToken);
    }
}
