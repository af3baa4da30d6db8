namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement;

using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using System.Collections.Generic;


/// <summary>
/// Gets a service allowing to upload &amp; download comment photo data to and from the device.
/// </summary>
public interface IProvideCommentPhotoDeviceTransmissionService
{
    /// <summary>
    /// Asynchronously attempts to download comment photos from the specified communication channel and stores them in the provided result set.
    /// </summary>
    /// <param name="communicationChannelService">The communication channel provider through which the photos are downloaded.</param>
    /// <param name="dataExchangeResultSet">The dataset where downloaded comment photos will be stored.</param>
    /// <param name="forceDownload">Indicates whether downloads should occur regardless of cached availability.</param>
    /// <param name="cancellationToken">Token for monitoring cancellation requests during operation.</param>
    /// <returns>A task representing the asynchronous operation, containing transmission results for each photo.</returns>
    Task<(bool operationSucceeded, IEnumerable<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceDownloadResultStateType>> resultInformationList)> TryDownloadCommentPhotosAsync(ICommunicationChannelService communicationChannelService, IDataExchangeResultSet dataExchangeResultSet, bool forceDownload, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously attempts to upload comment photos from the provided result set to the specified communication channel.
    /// </summary>
    /// <param name="communicationChannelService">The communication channel provider through which the photos are uploaded.</param>
    /// <param name="dataExchangeResultSet">The initial dataset containing all comment photos for upload.</param>
    /// <param name="forceUpload">Indicates whether uploads should proceed regardless of prior transmission attempts.</param>
    /// <param name="cancellationToken">Token for monitoring cancellation requests during operation.</param>
    /// <returns>A task representing the asynchronous operation, containing transmission results for each photo.</returns>
    Task<(bool operationSucceeded, IEnumerable<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceUploadResultStateType>> resultInformationList)> TryUploadCommentPhotosAsync(ICommunicationChannelService communicationChannelService, IDataExchangeResultSet dataExchangeResultSet, bool forceUpload, CancellationToken cancellationToken);
}
