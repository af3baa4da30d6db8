using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.LocationManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check whether a location type is used by any facility.
    /// </summary>
    // ######################################################################
    public interface IVerifyLocationUsedByFacilityDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether any facility references the location type with the given ID.
        /// </summary>
        // ######################################################################
        bool IsLocationUsedByAnyFacility(Guid locationTypeId);

        // ######################################################################
        /// <summary>
        /// This method returns whether any facility references the location type with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsLocationUsedByAnyFacilityAsync(Guid locationTypeId, CancellationToken cancellationToken);
    }
}
