/*
 * Declares loading one dock package file into a QDockSoftware, either synchronously or
 * asynchronously with cancellation, with a flag that requests information only.
 */
using QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockPackages;

public interface ILoadDockPackageService
{
    QDockSoftware Load(string dockPackageFilename, bool loadInformationOnly);

    Task<QDockSoftware> LoadAsync(string dockPackageFilename, bool loadInformationOnly, CancellationToken cancellationToken);

}
