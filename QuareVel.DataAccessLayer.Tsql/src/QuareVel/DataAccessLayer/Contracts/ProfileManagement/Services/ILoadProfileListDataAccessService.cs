using System.Collections.Generic;
using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="UserProfile"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadProfileListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads all user profiles.
        /// </summary>
        // ######################################################################
        IEnumerable<UserProfile> LoadProfiles();

        // ######################################################################
        /// <summary>
        /// This method loads all user profiles asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<UserProfile>> LoadProfilesAsync(CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method loads the user profile with the given ID.
        /// </summary>
        // ######################################################################
        UserProfile LoadProfile(Guid profileId);

        // ######################################################################
        /// <summary>
        /// This method loads the user profile with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<UserProfile> LoadProfileAsync(Guid profileId, CancellationToken cancellationToken);
    }
}
