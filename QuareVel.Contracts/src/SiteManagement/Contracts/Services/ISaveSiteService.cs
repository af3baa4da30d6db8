/*
 * Write contract for Site entities, with add and update operations, each synchronous or
 * asynchronous, returning a success flag and a nullable Guid named messageType.
 */
using QuareVel.SiteManagement.Model;

namespace QuareVel.SiteManagement.Contracts.Services;

public interface ISaveSiteService
{
    (bool success, Guid? messageType) AddSite(Site site);

    Task<(bool success, Guid? messageType)> AddSiteAsync(Site site, CancellationToken cancellationToken);

    (bool success, Guid? messageType) UpdateSite(Site site);

    Task<(bool success, Guid? messageType)> UpdateSiteAsync(Site site, CancellationToken cancellationToken);
}
