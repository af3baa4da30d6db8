using QuareVel.FacilityManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.FacilityManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change a <see cref="Facility"/>.
    /// </summary>
    // ######################################################################
    public interface IChangeFacilityDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="Facility"/>.
        /// </summary>
        // ######################################################################
        void ChangeFacility(Facility facility);

        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="Facility"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task ChangeFacilityAsync(Facility facility, CancellationToken cancellationToken);
    }
}
