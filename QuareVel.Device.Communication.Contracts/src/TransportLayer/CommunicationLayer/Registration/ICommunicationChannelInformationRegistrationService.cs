/*
 * Declares a registry of channel information entries. It exposes the current entries, Add and
 * Remove operations, and a Changed event whose arguments carry the affected entry and whether it
 * was added or removed.
 */
using System;
using System.Collections.Generic;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Registration
{
    public interface ICommunicationChannelInformationRegistrationService
    {
        IEnumerable<CommunicationChannelInformation> CommunicationChannelInformation { get; }
        event EventHandler<CommunicationChannelRegistrationEventArgs> Changed;

        void Add(CommunicationChannelInformation communicationChannelInformation);
        void Remove(CommunicationChannelInformation communicationChannelInformation);
    }
}
