/*
 * Declares an asynchronous scan that can be cancelled through its token and whose task yields the
 * channel information entries it collects.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery
{
    public interface ICollectCommunicationChannelInformationService
    {
        Task<IEnumerable<CommunicationChannelInformation>> DiscoverAsync(CancellationToken cancellationToken);
    }
}
