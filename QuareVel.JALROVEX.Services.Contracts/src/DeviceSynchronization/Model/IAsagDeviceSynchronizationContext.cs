namespace QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

using Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.Device.Communication.Model;

/// <summary>
/// Gets the synchronization context.
/// </summary>
public interface IAsagDeviceSynchronizationContext
{
    /// <summary>
    /// Gets the device.
    /// </summary>
    IDevice Device { get; }

    /// <summary>
    /// Gets the connection string in order to connect to the device.
    /// </summary>
    string DeviceConnectionString { get; }

    /// <summary>
    /// Gets or sets the communication channel service.
    /// </summary>
    ICommunicationChannelService? CommunicationChannelService { get; set; }

    /// <summary>
    /// Gets or sets the messaging service container identifier.
    /// </summary>
    Guid MessageServiceContainerId { get; set; }

    /// <summary>
    /// Gets the global synchronization settings.
    /// </summary>
    AsagDeviceSynchronizationSettings DeviceSynchronizationSettings { get; }
}
