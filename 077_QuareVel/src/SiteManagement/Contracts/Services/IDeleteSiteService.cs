namespace QuareVel.SiteManagement.Contracts.Services;

/// <summary>
/// Deletes a site by id.
/// </summary>
public interface IDeleteSiteService
{
    (bool, Guid?) DeleteSite(Guid siteId);

    Task<(bool, Guid?)> DeleteSiteAsync(Guid siteId, CancellationToken cancellationToken);
}
