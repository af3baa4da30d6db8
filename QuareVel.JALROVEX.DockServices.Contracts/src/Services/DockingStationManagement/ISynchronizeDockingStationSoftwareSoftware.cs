/*
 * Declares an asynchronous docking station update for a device synchronization context that
 * returns a success flag, and exposes a percent-progress event that subscribers can follow.
 */
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.ProgressReport.Contracts.Model;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement
{
    public interface ISynchronizeDockingStationSoftwareSoftware
    {
        event EventHandler<PercentProgressInformationEventArgs> ProgressChanged;

        Task<bool> UpdateDockingStationAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, CancellationToken cancellationToken);

    }
}
