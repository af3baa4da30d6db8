using System.Collections.Generic;
using QuareVel.LocationManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.LocationManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="LocationType"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadLocationListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads all location types, or only the active ones.
        /// </summary>
        // ######################################################################
        IEnumerable<LocationType> LoadLocations(bool loadActiveActionTypesOnly);

        // ######################################################################
        /// <summary>
        /// This method loads all location types, or only the active ones asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<LocationType>> LoadLocationsAsync(bool loadActiveActionTypesOnly, CancellationToken cancellationToken);
    }
}
