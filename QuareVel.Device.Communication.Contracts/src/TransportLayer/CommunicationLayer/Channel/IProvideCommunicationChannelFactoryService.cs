/*
 * Declares a disposable factory that builds channel services from connection strings. It can
 * create one at once, or return a cancellable task that GetWhenAvailable completes with the
 * channel.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{
    public interface IProvideCommunicationChannelFactoryService : IDisposable
    {
        ICommunicationChannelService Create(string connectionString);

        Task<ICommunicationChannelService> GetWhenAvailable(string connectionString,
            CancellationToken cancellationToken);
    }
}
