using QuareVel.SiteManagement.Model;

namespace QuareVel.SiteManagement.Contracts.Services;

/// <summary>
/// Adds or updates a site; each call returns a success flag and an optional id.
/// </summary>
public interface ISaveSiteService
{
    (bool, Guid?) AddSite(Site site);

    Task<(bool, Guid?)> AddSiteAsync(Site site, CancellationToken cancellationToken);

    (bool, Guid?) UpdateSite(Site site);

    Task<(bool, Guid?)> UpdateSiteAsync(Site site, CancellationToken cancellationToken);
}
