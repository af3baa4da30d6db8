using System.Collections.Generic;
using QuareVel.LocationManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.LocationManagement.Services.LocationTypes
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="LocationType"/>s by their IDs.
    /// </summary>
    // ######################################################################
    public interface ILoadLocationTypesDataAccessServices
    {
        // ######################################################################
        /// <summary>
        /// This method loads the location types with the given IDs.
        /// </summary>
        // ######################################################################
        IEnumerable<LocationType> Get(IEnumerable<Guid> locationTypeIds);

        // ######################################################################
        /// <summary>
        /// This method loads the location types with the given IDs asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<LocationType>> GetAsync(IEnumerable<Guid> locationTypeIds, CancellationToken cancellationToken);
    }
}
