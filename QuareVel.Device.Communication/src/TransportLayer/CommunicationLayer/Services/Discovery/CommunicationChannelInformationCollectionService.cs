/*
 * Answers channel discovery by handing back whatever the injected registration service holds at
 * call time, wrapped in an already completed task, so discovery does no searching of its own.
 */
using System;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Registration;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Device.Communication.TransportLayer.CommunicationLayer.Services.Discovery
{
    public class CommunicationChannelInformationCollectionService : ICollectCommunicationChannelInformationService
    {
        /// <summary>
        /// Sole source of discovery results; its property is read on every DiscoverAsync call
        /// rather than cached here.
        /// </summary>
        private readonly ICommunicationChannelInformationRegistrationService _registrationService;

        public CommunicationChannelInformationCollectionService([NotNull] ICommunicationChannelInformationRegistrationService registrationService)
        {
            // Rejecting null at construction means DiscoverAsync never has to check for a missing
            // service.
            if(registrationService == null)
                throw new ArgumentNullException(nameof(registrationService));

            _registrationService = registrationService;
        }

        /// <summary>
        /// Returns the channels registered so far.
        /// </summary>
        public Task<IEnumerable<CommunicationChannelInformation>> DiscoverAsync(CancellationToken cancellationToken)
            => Task.FromResult(_registrationService.CommunicationChannelInformation);
    }
}
