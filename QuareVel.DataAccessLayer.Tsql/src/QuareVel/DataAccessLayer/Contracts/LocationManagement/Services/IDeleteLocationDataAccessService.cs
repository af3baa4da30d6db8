using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.LocationManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete a location type.
    /// </summary>
    // ######################################################################
    public interface IDeleteLocationDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes the location type with the given ID.
        /// </summary>
        // ######################################################################
        void DeleteLocation(Guid locationId);

        // ######################################################################
        /// <summary>
        /// This method deletes the location type with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task DeleteLocationAsync(Guid locationId, CancellationToken cancellationToken);
    }
}
