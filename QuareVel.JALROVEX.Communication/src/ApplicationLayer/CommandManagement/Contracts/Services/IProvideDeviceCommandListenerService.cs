/*
 * Contract for a listener that, once given a channel through its write-only property, is started
 * and stopped explicitly and reports each received device command through an event carrying it.
 */
using System;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services
{
    public interface IProvideDeviceCommandListenerService
    {
        [NotNull]
        ICommunicationChannelService CommunicationChannelService { set; }

        event EventHandler<DeviceCommandEventArgs> DeviceCommandReceivedEventHandler;

        void Start();

        void Stop();
    }
}
