using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check whether a facility is used by any user.
    /// </summary>
    // ######################################################################
    public interface IVerifyFacilityUsedByUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether any user references the facility with the given ID.
        /// </summary>
        // ######################################################################
        bool IsFacilityUsedByAnyUser(Guid facilityId);

        // ######################################################################
        /// <summary>
        /// This method returns whether any user references the facility with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsFacilityUsedByAnyUserAsync(Guid facilityId, CancellationToken cancellationToken);
    }
}
