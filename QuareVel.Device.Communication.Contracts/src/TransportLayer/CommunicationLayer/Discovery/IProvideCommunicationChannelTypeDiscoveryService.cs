/*
 * Declares a channel discovery service started and stopped on demand, which reports changes
 * through Changed and also offers Refresh.
 */
using System;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery
{
    public interface IProvideCommunicationChannelTypeDiscoveryService
    {
        event EventHandler<CommunicationChannelDiscoveryEventArgs> Changed;

        void Start();
        void Stop();
        void Refresh();
    }
}
