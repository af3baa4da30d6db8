/*
 * Contract that loads sites, optionally only active ones, synchronously or asynchronously with
 * cancellation.
 */
using QuareVel.SiteManagement.Model;

namespace QuareVel.SiteManagement.Contracts.Services;

public interface ILoadSiteListService
{
    IEnumerable<Site> Load(bool loadActiveSitesOnly);

    Task<IEnumerable<Site>> LoadAsync(bool loadActiveSitesOnly, CancellationToken cancellationToken);
}
