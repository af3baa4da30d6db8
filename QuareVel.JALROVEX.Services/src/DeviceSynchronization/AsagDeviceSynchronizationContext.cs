/*
 * Carries what one device synchronization needs: the device, its connection string, the settings
 * and a message service container id. The constructor rejects a null device, connection string or
 * settings, while the channel service and the container id can be reassigned after construction.
 */
namespace QuareVel.JALROVEX.Services.DeviceSynchronization;

using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using System;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Model;

public class AsagDeviceSynchronizationContext
    : IAsagDeviceSynchronizationContext
{
    public IDevice Device { get; }
    public string DeviceConnectionString { get; }
    /// <summary>
    /// The constructor does not set this, so it stays null until a caller assigns a channel
    /// service.
    /// </summary>
    public ICommunicationChannelService? CommunicationChannelService { get; set; }
    public Guid MessageServiceContainerId { get; set; }

    public AsagDeviceSynchronizationSettings DeviceSynchronizationSettings { get; }

    public AsagDeviceSynchronizationContext(IDevice device, string deviceConnectionString, AsagDeviceSynchronizationSettings synchronizationSettings, Guid messageServiceContainerId)
    {
        Device = device ?? throw new System.ArgumentNullException(nameof(device));
        DeviceConnectionString = deviceConnectionString ?? throw new ArgumentNullException(nameof(deviceConnectionString));
        DeviceSynchronizationSettings = synchronizationSettings ?? throw new ArgumentNullException(nameof(synchronizationSettings));
        MessageServiceContainerId = messageServiceContainerId;
    }
}
