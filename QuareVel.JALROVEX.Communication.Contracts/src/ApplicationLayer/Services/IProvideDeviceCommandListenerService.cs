/*
 * Listens for commands from the device on a channel set through a write-only property, between
 * Start and Stop, and reports them through DeviceCommandReceivedEventHandler.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;

public interface IProvideDeviceCommandListenerService
{
    event EventHandler<DeviceCommandEventArgs> DeviceCommandReceivedEventHandler;
    ICommunicationChannelService CommunicationChannelService { set; }

    void Start();
    void Stop();
}
