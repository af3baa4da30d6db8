namespace QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization;

using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Device.Communication.Model;

/// <summary>
/// Gets a service creating <see cref="IAsagDeviceSynchronizationContext"/> instances.
/// </summary>
public interface IAsagDeviceSynchronizationContextFactoryService
{
    /// <summary>
    /// Create the synchronization context from the passed in arguments.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="deviceConnectionString">The device connection string, used to connect to the device.</param>
    /// <param name="messageServiceContainerId">The message service container id.</param>
    IAsagDeviceSynchronizationContext Create(IDevice device, string deviceConnectionString, Guid messageServiceContainerId);
}
