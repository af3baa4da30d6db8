using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;

public interface ICopyDeviceFileService
{
    /// <summary>
    /// Copies the file to the device; a non-empty display message is shown on the device meanwhile.
    /// </summary>
    Task<bool> TryCopyToDeviceAsync(ICommunicationChannelService communicationChannelService, string fileName, byte[] fileContent, string deviceDisplayMessage, CancellationToken cancellationToken);

    Task<(bool IsDeviceConnectionOk, byte[] PhotoRawData)> TryCopyFromDeviceAsync(ICommunicationChannelService communicationChannelService, string fileName, string deviceDisplayMessage, CancellationToken cancellationToken);

    Task<(bool IsDeviceConnectionOk, bool DoesFileExistOnDevice)> DoesFileExistOnDevice(ICommunicationChannelService communicationChannelService, string fileName, CancellationToken cancellationToken);
}
