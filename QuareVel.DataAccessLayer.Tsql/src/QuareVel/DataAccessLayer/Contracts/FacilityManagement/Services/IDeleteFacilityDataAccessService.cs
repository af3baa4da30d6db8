using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete a facility.
    /// </summary>
    // ######################################################################
    public interface IDeleteFacilityDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes the facility with the given ID.
        /// </summary>
        // ######################################################################
        void DeleteFacility(Guid facilityId);

        // ######################################################################
        /// <summary>
        /// This method deletes the facility with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteFacilityAsync(Guid facilityId, CancellationToken cancellationToken);
    }
}
