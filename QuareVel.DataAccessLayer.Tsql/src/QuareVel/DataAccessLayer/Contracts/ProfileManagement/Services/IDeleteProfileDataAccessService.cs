using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete a user profile.
    /// </summary>
    // ######################################################################
    public interface IDeleteProfileDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes the user profile with the given ID.
        /// </summary>
        // ######################################################################
        void DeleteProfile(Guid profileId);

        // ######################################################################
        /// <summary>
        /// This method deletes the user profile with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteProfileAsync(Guid profileId, CancellationToken cancellationToken);
    }
}
