/*
 * Declares uploading a zip archive, given as bytes with a content description, to a device, using
 * the same sync and async pair, boolean result and progress event as the BridgeWare upload.
 */
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.ProgressReport.Contracts.Model;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;

public interface IUploadDockingStationZipFileService
{
    event EventHandler<PercentProgressInformationEventArgs> ProgressChanged;

    bool Upload(IAsagDeviceSynchronizationContext deviceSynchronizationContext, byte[] zipFileImage, string contentDescription);

    Task<bool> UploadAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, byte[] zipFileImage, string contentDescription, CancellationToken cancellationToken);
}
