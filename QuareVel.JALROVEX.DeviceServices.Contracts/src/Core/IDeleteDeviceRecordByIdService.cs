/*
 * Declares the deletion of device records by identifier over a communication channel, with one
 * overload for a single record and one for a sequence.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.Core;

public interface IDeleteDeviceRecordByIdService
{
    /// <summary>
    /// Takes a single identifier; the overload below takes a sequence.
    /// </summary>
    Task<bool> TryDeleteAsync(ICommunicationChannelService communicationChannelService, Guid flashRecordPrimaryIdentifier, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes all given records with one device command.
    /// </summary>
    Task<bool> TryDeleteAsync(ICommunicationChannelService communicationChannelService, IEnumerable<Guid> flashRecordPrimaryIdentifiers, CancellationToken cancellationToken);
}
