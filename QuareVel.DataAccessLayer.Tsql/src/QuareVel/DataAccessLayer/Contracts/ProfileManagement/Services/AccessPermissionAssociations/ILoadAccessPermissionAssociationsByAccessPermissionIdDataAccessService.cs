using System.Collections.Generic;
using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="ProfileAccessPermissionAssociation"/>s by access permission.
    /// </summary>
    // ######################################################################
    public interface ILoadAccessPermissionAssociationsByAccessPermissionIdDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the profile associations of any of the given access permissions.
        /// </summary>
        // ######################################################################
        IEnumerable<ProfileAccessPermissionAssociation> LoadAnyByAccessPermissionIds(IEnumerable<Guid> accessPermissionIds);

        // ######################################################################
        /// <summary>
        /// This method loads the profile associations of any of the given access permissions asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadAnyByAccessPermissionIdsAsync(IEnumerable<Guid> accessPermissionIds, CancellationToken cancellationToken);
    }
}
