using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change a <see cref="UserProfile"/>.
    /// </summary>
    // ######################################################################
    public interface IChangeProfileDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="UserProfile"/>.
        /// </summary>
        // ######################################################################
        void ChangeProfile(UserProfile profile);

        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="UserProfile"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task ChangeProfileAsync(UserProfile profile, CancellationToken cancellationToken);
    }
}
