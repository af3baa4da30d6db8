/*
 * Declares reading a docking station's system information for a device synchronization context,
 * synchronously or with cancellation, returning IQDockSystemInformation's connection flag and
 * nullable component versions.
 */
using QuareVel.JALROVEX.DockServices.Contracts.Model;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;

public interface IProvideDockingStationInformationService
{
    IQDockSystemInformation GetDockingStationInformation(IAsagDeviceSynchronizationContext deviceSynchronizationContext);

    Task<IQDockSystemInformation> GetDockingStationInformationAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext,  CancellationToken cancellationToken);

}
