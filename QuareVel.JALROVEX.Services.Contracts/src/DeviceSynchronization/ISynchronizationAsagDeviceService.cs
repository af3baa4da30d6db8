namespace QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization;

using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Dto;

/// <summary>
/// Gets a service which executes the asag device synchronization.
/// </summary>
public interface ISynchronizationAsagDeviceService
{
    /// <summary>
    /// Occurs when progress changed.
    /// </summary>
    event EventHandler<AsagDeviceSynchronizationEventArgs> ProgressChanged;

    /// <summary>
    /// Synchronizes the device asynchronously.
    /// </summary>
    /// <param name="asagSynchronizationContext">The synchronization context of the device.</param>
    /// <param name="cancellationToken">The token used to await a potential canceling. </param>
    /// <returns>The synchronized information.</returns>
    Task<DtoBusinessEntity?> SynchronizeAsync(IAsagDeviceSynchronizationContext asagSynchronizationContext, CancellationToken cancellationToken);

    /// <summary>
    /// Determines whether a docking station update is required based on the firmware update manifest and downloaded device data.
    /// </summary>
    /// <param name="asagSynchronizationContext">The synchronization context of the device.</param>
    /// <param name="cancellationToken">The token used to await a potential canceling. </param>
    /// <returns><c>true</c> if update is required; otherwise <c>false</c>.</returns>
    Task<bool> IsDockingStationUpdateRequiredAsync(IAsagDeviceSynchronizationContext asagSynchronizationContext, CancellationToken cancellationToken);
}
