/*
 * Runs one DeviceCommand asynchronously on a communication channel that callers supply only
 * through a write-only property; the command's data is reported through CommandDataAvailable
 * events.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;

public interface IDeviceCommandExecutionService
{
   ICommunicationChannelService CommunicationChannelService { set; }
    Task ExecuteAsync(DeviceCommand deviceCommand, CancellationToken cancellationToken);
    event EventHandler<DeviceCommandEventArgs> CommandDataAvailable;
}
