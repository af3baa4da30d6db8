using QuareVel.FacilityManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add a <see cref="Facility"/>.
    /// </summary>
    // ######################################################################
    public interface IAddFacilityDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="Facility"/>.
        /// </summary>
        // ######################################################################
        void AddFacility(Facility facility);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="Facility"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task AddFacilityAsync(Facility facility, CancellationToken cancellationToken);
    }
}
