using System.Collections.Generic;
using QuareVel.ProfileManagement.Model;
using QuareVel.Dto.ProfileManagement;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="ProfileAccessPermissionAssociation"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadAccessPermissionAssociationsDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the access permission associations of a profile.
        /// </summary>
        // ######################################################################
        IEnumerable<ProfileAccessPermissionAssociation> Load(Guid profileId);

        // ######################################################################
        /// <summary>
        /// This method loads the access permission associations of a profile asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadAsync(Guid profileId, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method loads the access permission associations that match the filter.
        /// </summary>
        // ######################################################################
        IEnumerable<ProfileAccessPermissionAssociation> LoadByFilter(DtoAccessPermissionLoadFilter loadFilter);

        // ######################################################################
        /// <summary>
        /// This method loads the access permission associations that match the filter asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadByFilterAsync(DtoAccessPermissionLoadFilter loadFilter, CancellationToken cancellationToken);
    }
}
