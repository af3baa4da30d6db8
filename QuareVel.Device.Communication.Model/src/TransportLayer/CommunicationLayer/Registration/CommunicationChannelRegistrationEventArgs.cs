namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer.Registration
{
    using System;

    using QuareVel.Infrastructure.Annotations;

    /// <summary>
    /// Defines the <see cref="CommunicationChannelRegistrationEventArgs" />.
    /// </summary>
    public class CommunicationChannelRegistrationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the Operation.
        /// </summary>
        public CommunicationChannelRegistrationOperation Operation { get; private set; }

        /// <summary>
        /// Gets the CommunicationChannelInformation.
        /// </summary>
        public CommunicationChannelInformation CommunicationChannelInformation
        {
            // The private setter keeps the channel information fixed after construction, so every
            // handler of one event sees the same object.
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationChannelRegistrationEventArgs"/> class.
        /// </summary>
        /// <param name="communicationChannelInformation">The communicationChannelInformation<see cref="CommunicationChannelInformation"/>.</param>
        /// <param name="operation">The operation<see cref="CommunicationChannelRegistrationOperation"/>.</param>
        public CommunicationChannelRegistrationEventArgs(
            [NotNull] CommunicationChannelInformation communicationChannelInformation,
            CommunicationChannelRegistrationOperation operation)
        {
            // The NotNull attribute only marks the rule for tools; this check enforces it when the
            // program runs.
            if (communicationChannelInformation == null)
                throw new ArgumentNullException(nameof(communicationChannelInformation));

            this.CommunicationChannelInformation = communicationChannelInformation;
            // Operation is not checked, and because Added is zero, a default or unset value reads
            // as Added.
            this.Operation = operation;
        }
    }
}
