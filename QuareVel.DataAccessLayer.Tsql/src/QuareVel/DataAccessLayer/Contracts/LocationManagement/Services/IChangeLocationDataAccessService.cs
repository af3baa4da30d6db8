using QuareVel.LocationManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.LocationManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change a location (<see cref="LocationType"/>).
    /// </summary>
    // ######################################################################
    public interface IChangeLocationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="LocationType"/>.
        /// </summary>
        // ######################################################################
        void ChangeLocation(LocationType location);

        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="LocationType"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task ChangeLocationAsync(LocationType location, CancellationToken cancellationToken);
    }
}
