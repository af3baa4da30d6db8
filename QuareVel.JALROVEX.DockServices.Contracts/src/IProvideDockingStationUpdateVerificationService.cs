/*
 * Declares a single asynchronous check that, given a device synchronization context, gives a
 * yes-or-no answer and honors cancellation.
 */
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DockServices.Contracts;

public interface IProvideDockingStationUpdateVerificationService
{
    Task<bool> IsDockingStationSoftwareUpdateAvailableAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, CancellationToken cancellationToken);
}
