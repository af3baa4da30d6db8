using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.LocationManagement.Model;

namespace QuareVel.LocationManagement.Contracts.Services;

/// <summary>
/// Service to save/edit a location entity type
/// </summary>
/// <remarks>
/// For location entities types please also refer the <see cref="IDeleteLocationService"/>
/// </remarks>
public interface ISaveLocationService
{
    (bool justAdded, Guid? locationId) AddLocation(LocationType location);
    /// <summary>
    /// Returns whether the location was added, plus its identifier if available.
    /// </summary>
    Task<(bool justAdded, Guid? locationId)> AddLocationAsync(LocationType location, CancellationToken cancellationToken);

    (bool justUpdated, Guid? locationId) UpdateLocation(LocationType location);
    /// <summary>
    /// Returns whether the location was updated, plus its identifier if available.
    /// </summary>
    Task<(bool justUpdated, Guid? locationId)> UpdateLocationAsync(LocationType location, CancellationToken cancellationToken);
}
