using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;

public interface ICleanupPatientAndTestsService
{
    /// <summary>
    /// Deletes the patient and test records on the device; failed deletions are reported in the
    /// message container, not in the result.
    /// </summary>
    Task<bool> TryCleanupAsync(ICommunicationChannelService communicationChannel, Guid messageContainerSourceId, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes the given patients and their tests on the device.
    /// </summary>
    Task<bool> TryCleanupByPatientIdsAsync(ICommunicationChannelService communicationChannel, IEnumerable<Guid> patientIds, Guid messageContainerSourceId, CancellationToken cancellationToken);
}
