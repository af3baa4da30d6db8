using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add a <see cref="UserProfile"/>.
    /// </summary>
    // ######################################################################
    public interface IAddProfileDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="UserProfile"/>.
        /// </summary>
        // ######################################################################
        void AddProfile(UserProfile profile);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="UserProfile"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task AddProfileAsync(UserProfile profile, CancellationToken cancellationToken);
    }
}
