namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer.Discovery
{
    using System;
    using System.Collections.Generic;

    using QuareVel.Infrastructure.Annotations;
    
    /// <summary>
    /// Defines the <see cref="CommunicationChannelDiscoveryEventArgs" />.
    /// </summary>
    public class CommunicationChannelDiscoveryEventArgs
    {
        /// <summary>
        /// Gets the CommunicationChannelInformationList.
        /// </summary>
        public IEnumerable<CommunicationChannelInformation> CommunicationChannelInformationList { get; }

        /// <summary>
        /// Gets the CommunicationChannelDiscoveryOperation.
        /// </summary>
        public CommunicationChannelDiscoveryOperation CommunicationChannelDiscoveryOperation { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationChannelDiscoveryEventArgs"/> class.
        /// </summary>
        /// <param name="communicationChannelInformationList">The communicationChannelInformationList<see cref="IEnumerable{CommunicationChannelInformation}"/>.</param>
        /// <param name="communicationChannelDiscoveryOperation">The communicationChannelDiscoveryOperation<see cref="CommunicationChannelDiscoveryOperation"/>.</param>
        public CommunicationChannelDiscoveryEventArgs(
            [NotNull] IEnumerable<CommunicationChannelInformation> communicationChannelInformationList,
            CommunicationChannelDiscoveryOperation communicationChannelDiscoveryOperation)
        {
            // Only null is rejected; an empty sequence is accepted, so a discovery event can carry
            // no channels at all.
            if (communicationChannelInformationList == null)
                throw new ArgumentNullException(nameof(communicationChannelInformationList));

            // The sequence is kept as given, not copied or enumerated, so a lazy query runs again
            // each time a handler enumerates it and can give different results if its source
            // changes.
            this.CommunicationChannelInformationList = communicationChannelInformationList;
            // The operation is not checked against the list, so Emtpy can arrive together with a
            // non-empty list and Added or Removed with an empty one.
            this.CommunicationChannelDiscoveryOperation = communicationChannelDiscoveryOperation;
        }
    }
}
