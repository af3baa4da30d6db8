/*
 * Contract for one asynchronous synchronization with a device reached through a connection string;
 * it takes a cancellation token and returns a data-exchange result.
 */
using QuareVel.DataExchange.Model;
using QuareVel.Device.Communication.Model;

namespace QuareVel.Algo3i.Contracts.Services;

public interface ISynchronizationAlgo3IDeviceService
{
    Task<DataExchangeResult> SynchronizeAsync(IDevice client, string deviceConnectionString, CancellationToken cancellationToken);
}
