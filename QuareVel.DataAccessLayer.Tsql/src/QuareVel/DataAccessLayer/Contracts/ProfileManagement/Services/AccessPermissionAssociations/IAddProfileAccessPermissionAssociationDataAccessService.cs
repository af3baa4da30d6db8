using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add a <see cref="ProfileAccessPermissionAssociation"/>.
    /// </summary>
    // ######################################################################
    public interface IAddProfileAccessPermissionAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="ProfileAccessPermissionAssociation"/>.
        /// </summary>
        // ######################################################################
        void AddProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="ProfileAccessPermissionAssociation"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task AddProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken);
    }
}
