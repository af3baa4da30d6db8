using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change a <see cref="ProfileAccessPermissionAssociation"/>.
    /// </summary>
    // ######################################################################
    public interface IChangeProfileAccessPermissionAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="ProfileAccessPermissionAssociation"/>.
        /// </summary>
        // ######################################################################
        void ChangeProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association);

        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="ProfileAccessPermissionAssociation"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task ChangeProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken);
    }
}
