/*
 * Declares retrieving every dock software release, or a single one through GetLatest, each in
 * synchronous and cancelable asynchronous form, with the same information-only flag as package
 * loading.
 */
using QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockPackages;

public interface IProvideDockPackagesService
{
    IEnumerable<QDockSoftware> Get(bool loadInformationOnly);

    Task<IEnumerable<QDockSoftware>> GetAsync(bool loadInformationOnly, CancellationToken cancellationToken);

    QDockSoftware GetLatest(bool loadInformationOnly);

    Task<QDockSoftware> GetLatestAsync(bool loadInformationOnly, CancellationToken cancellationToken);

}
