using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete a <see cref="ProfileAccessPermissionAssociation"/>.
    /// </summary>
    // ######################################################################
    public interface IDeleteProfileAccessPermissionAssociationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes a <see cref="ProfileAccessPermissionAssociation"/>.
        /// </summary>
        // ######################################################################
        void DeleteProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association);

        // ######################################################################
        /// <summary>
        /// This method deletes a <see cref="ProfileAccessPermissionAssociation"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken);
    }
}
