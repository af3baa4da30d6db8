/*
 * Event data telling registration subscribers which channel information entry was added or
 * removed.
 */
using System;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Registration
{
    public class CommunicationChannelRegistrationEventArgs : EventArgs
    {
        public CommunicationChannelRegistrationOperation Operation
        {
            get;
            // Private setters fix both values once the constructor has run.
            private set;
        }

        public CommunicationChannelInformation CommunicationChannelInformation
        {
            get;
            private set;
        }

        public CommunicationChannelRegistrationEventArgs(CommunicationChannelInformation communicationChannelInformation,
            CommunicationChannelRegistrationOperation operation)
        {
            // A null entry throws ArgumentNullException, so every instance carries an entry; the
            // operation is stored as given.
            this.CommunicationChannelInformation = communicationChannelInformation ?? throw new ArgumentNullException(nameof(communicationChannelInformation));
            this.Operation = operation;
        }
    }
}
