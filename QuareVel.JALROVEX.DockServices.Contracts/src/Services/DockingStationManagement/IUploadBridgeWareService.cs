/*
 * Declares uploading a versioned BridgeWare image to a device, either synchronously or
 * asynchronously with cancellation, each returning a boolean, plus a percent-progress event.
 */
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.ProgressReport.Contracts.Model;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;

public interface IUploadBridgeWareService
{
    event EventHandler<PercentProgressInformationEventArgs> ProgressChanged;

    /// <summary>
    /// The version is a non-nullable int, unlike the nullable DockSoftwarePackage.Version, so a
    /// caller must resolve it first.
    /// </summary>
    bool Upload(IAsagDeviceSynchronizationContext deviceSynchronizationContext, int bridgeWareVersion, byte[] bridgeWareImage);

    Task<bool> UploadAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, int bridgeWareVersion, byte[] bridgeWareImage, CancellationToken cancellationToken);
}
