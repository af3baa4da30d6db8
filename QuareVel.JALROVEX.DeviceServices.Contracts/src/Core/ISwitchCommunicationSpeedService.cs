/*
 * Declares speed changes for a communication channel: two with a fixed target and one that takes
 * the target as a CommunicationSpeedType. All three return a plain Task with no result value.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.Core;

public interface ISwitchCommunicationSpeedService
{
    Task SwitchToMaxSpeedAsync(ICommunicationChannelService communicationChannelService, Guid messageContainerSourceId, CancellationToken cancellationToken);

    Task SwitchToDefaultSpeedAsync(ICommunicationChannelService communicationChannelService, Guid messageContainerSourceId, CancellationToken cancellationToken);

    /// <summary>
    /// The general form, where the caller passes the target speed.
    /// </summary>
    Task SwitchSpeedAsync(ICommunicationChannelService communicationChannelService, CommunicationSpeedType communicationChannelSpeed, Guid messageContainerSourceId, CancellationToken cancellationToken);
}
