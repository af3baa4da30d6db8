/*
 * Maps a Guid to a JPEG path in the device's photo folder, then hands the download, upload or
 * existence check to the injected file copy service over a channel the caller supplies. Each
 * public method rejects a null channel before its try block, builds the path, and forwards the
 * call without a transfer dialog message. Any exception other than cancellation is logged together
 * with the path and turned into a failure result. Callers therefore see only argument and
 * cancellation exceptions, and every other problem comes back as a false result.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.DeviceStorageManagement
{
    internal class CommentPhotoDeviceCommunicationProviderService : IProvideCommentPhotoDeviceCommunicationService
    {
        private readonly ILogger _logger;
        private readonly ICopyDeviceFileService _deviceFileCopyService;

        private const string PhotoFolderName = "PHOTO";
        private const string FolderNameDelimiter = "/";
        private const string PhotoFileExtension = ".jpg";

        public CommentPhotoDeviceCommunicationProviderService(ILogFactoryService logFactoryService,
            ICopyDeviceFileService deviceFileCopyService)
        {
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _deviceFileCopyService = deviceFileCopyService ?? throw new ArgumentNullException(nameof(deviceFileCopyService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public async Task<(bool IsDeviceConnectionOk, byte[] PhotoRawData)> GetDeviceCommentPhotoAsync(
            ICommunicationChannelService communicationChannelService, Guid id, CancellationToken cancellationToken)
        {
            if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));
            // Declared outside the try so the catch can put the path in the log; it is still null
            // there if GetFileName itself threw.
            string filename = null;
            try
            {
                filename = GetFileName(id);
                var (isDeviceConnectionOk, photoRawData) =
                    await _deviceFileCopyService.TryCopyFromDeviceAsync(communicationChannelService, filename, null, cancellationToken);
                // When the connection is reported as failed, any data that was received is dropped
                // and null is returned in its place.
                if (!isDeviceConnectionOk) return (false, null);
                return (true, photoRawData);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                _logger.Error(ex, "Failure while downloading comment photo data from device (" + filename + ").");
                return (false, null);
            }
        }

        public async Task<bool> SendDeviceCommentPhotoAsync(ICommunicationChannelService communicationChannelService, Guid id, byte[] photoRawData,
            CancellationToken cancellationToken)
        {
            if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));
            string filename = null;
            try
            {
                filename = GetFileName(id);
                // The result is the copy service's own flag, passed on unchanged; null for the
                // display message means no transfer dialog is shown on the device.
                var result =
                    await _deviceFileCopyService.TryCopyToDeviceAsync(communicationChannelService, filename, photoRawData, null, cancellationToken);
                return result;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                _logger.Error(ex, "Failure while uploading comment photo data to device (" + filename + ").");
                return false;
            }
        }

        public async Task<(bool IsDeviceConnectionOk, bool? DoesPhotoExistsOnDevice)> DoesDeviceCommentPhotoExistsAsync(
            ICommunicationChannelService communicationChannelService, Guid id, CancellationToken cancellationToken)
        {
            if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));
            string filename = null;
            try
            {
                filename = GetFileName(id);
                // A null second value is produced only by the catch below; a completed check
                // always yields a definite bool.
                var (isDeviceConnectionOk, doesPhotoExistOnDevice) =
                    await _deviceFileCopyService.DoesFileExistOnDevice(communicationChannelService, filename, cancellationToken);
                return (isDeviceConnectionOk, doesPhotoExistOnDevice);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                _logger.Error(ex, "Failure while uploading comment photo data to device (" + filename + ").");
                return (false, null);
            }
        }

        /// <summary>
        /// Builds "PHOTO/&lt;32 hex digits&gt;.jpg" from the 16 bytes of Guid.ToByteArray, swapping
        /// each byte pair and printing it as uppercase hex. For
        /// 00112233-4455-6677-8899-aabbccddeeff the bytes are 33 22 11 00 55 44 77 66 88 99 AA BB
        /// CC DD EE FF, which gives the name 22330011445566779988BBAADDCCFFEE. The loop steps by 2
        /// over an even count of 16 bytes, so buf[i + 1] is always within bounds.
        /// </summary>
        private string GetFileName(Guid id)
        {
            var buf = id.ToByteArray();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < buf.Length; i += 2)
            {
                sb.Append($"{buf[i + 1]:X2}{buf[i]:X2}");
            }

            return $"{PhotoFolderName}{FolderNameDelimiter}{sb}{PhotoFileExtension}";
        }
    }
}
