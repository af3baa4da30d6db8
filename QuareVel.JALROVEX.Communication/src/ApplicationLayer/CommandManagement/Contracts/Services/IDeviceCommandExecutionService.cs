/*
 * Contract for running one device command asynchronously over a channel that must first be
 * assigned through the write-only property; data produced while the command runs is reported
 * through the event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Contracts.Services
{
    public interface IDeviceCommandExecutionService
    {
        [NotNull]
        ICommunicationChannelService CommunicationChannelService { set; }

        event EventHandler<DeviceCommandEventArgs> CommandDataAvailable;

        Task ExecuteAsync([NotNull] DeviceCommand deviceCommand, CancellationToken cancellationToken);
    }
}
