/*
 * Reports a batch of channel information entries and whether the discovery change added or removed
 * them.
 */
using System;
using System.Collections.Generic;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery
{
    public class CommunicationChannelDiscoveryEventArgs
    {
        public IEnumerable<CommunicationChannelInformation> CommunicationChannelInformationList
        {
            get;
        }

        public CommunicationChannelDiscoveryOperation CommunicationChannelDiscoveryOperation
        {
            get;
        }

        public CommunicationChannelDiscoveryEventArgs(IEnumerable<CommunicationChannelInformation> communicationChannelInformationList
            , CommunicationChannelDiscoveryOperation communicationChannelDiscoveryOperation)
        {
            // A null list throws ArgumentNullException, but an empty list is accepted, so
            // subscribers may receive zero entries.
            this.CommunicationChannelInformationList = communicationChannelInformationList ?? throw new ArgumentNullException(nameof(communicationChannelInformationList));
            // The operation is stored without validation, so Empty, or any integer cast to the
            // enum, passes through unchanged.
            this.CommunicationChannelDiscoveryOperation = communicationChannelDiscoveryOperation;
        }
    }
}
