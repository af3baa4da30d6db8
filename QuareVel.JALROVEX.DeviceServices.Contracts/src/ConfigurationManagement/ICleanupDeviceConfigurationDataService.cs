using QuareVel.InstrumentManagement.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;

public interface ICleanupDeviceConfigurationDataService
{
    /// <summary>
    /// Deletes the configuration records on the device; failed deletions are reported in the message
    /// container, not in the result.
    /// </summary>
    Task<bool> TryCleanupAsync(ICommunicationChannelService communicationChannel, bool deleteAllPatientsOnDevice, InstrumentDataDeletionRule instrumentDataDeletionRule, Guid messageContainerSourceId, CancellationToken cancellationToken);
}
