using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.LocationManagement.Model;

namespace QuareVel.LocationManagement.Contracts.Services;

/// <summary>
/// Service to load health care location types
/// </summary>
public interface ILoadLocationListService
{
    /// <summary>
    /// When the flag is true only active location types are returned.
    /// </summary>
    IEnumerable<LocationType> Load(bool loadActiveLocationTypesOnly);
    Task<IEnumerable<LocationType>> LoadAsync(bool loadActiveLocationTypesOnly, CancellationToken cancellationToken);
}
