/*
 * Every member names the photo by a Guid and works over the communication channel the caller
 * passes in.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;

/// <summary>
/// Reads, writes and checks the photo of a comment in the device storage.
/// </summary>
public interface IProvideCommentPhotoDeviceCommunicationService
{
    /// <summary>
    /// The tuple keeps a connection failure apart from the photo bytes, so a caller can tell a
    /// broken connection from a missing or empty photo.
    /// </summary>
    Task<(bool IsDeviceConnectionOk, byte[] PhotoRawData)> GetDeviceCommentPhotoAsync(ICommunicationChannelService communicationChannelService, Guid id, CancellationToken cancellationToken);

    /// <summary>
    /// Reports one bool, which covers both the connection and the write.
    /// </summary>
    Task<bool> SendDeviceCommentPhotoAsync(ICommunicationChannelService communicationChannelService, Guid id, byte[] photoRawData, CancellationToken cancellationToken);

    /// <summary>
    /// The existence answer is a nullable bool and sits beside a separate connection flag.
    /// </summary>
    Task<(bool IsDeviceConnectionOk, bool? DoesPhotoExistsOnDevice)> DoesDeviceCommentPhotoExistsAsync(ICommunicationChannelService communicationChannelService, Guid id, CancellationToken cancellationToken);
}
