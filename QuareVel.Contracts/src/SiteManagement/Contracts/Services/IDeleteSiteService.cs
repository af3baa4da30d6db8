/*
 * Contract that deletes a site by id, synchronously or asynchronously, returning a success flag
 * and a nullable Guid.
 */
namespace QuareVel.SiteManagement.Contracts.Services;

public interface IDeleteSiteService
{
    (bool success, Guid? messageType) DeleteSite(Guid siteId);

    Task<(bool success, Guid? messageId)> DeleteSiteAsync(Guid siteId, CancellationToken cancellationToken);
}
