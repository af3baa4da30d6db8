using QuareVel.LocationManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.LocationManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add a location (<see cref="LocationType"/>).
    /// </summary>
    // ######################################################################
    public interface IAddLocationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="LocationType"/>.
        /// </summary>
        // ######################################################################
        void AddLocation(LocationType location);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="LocationType"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task AddLocationAsync(LocationType location, CancellationToken cancellationToken);
    }
}
