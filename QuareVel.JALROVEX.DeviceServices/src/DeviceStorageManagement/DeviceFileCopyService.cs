/*
 * Runs file transfer and file-existence commands on a device through a shared command executor.
 * Each public method first points the executor at the caller's channel and may optionally show a
 * transfer message on the device. It then fills a command's payload and executes it, and judges
 * success by whether the command ended in the Performed state. An upload sends a 512-byte header
 * (ASCII name, two zero bytes, size bytes, 0xFF padding) followed by the content. A download or
 * existence check sends the ASCII name with one trailing zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.DataExchange.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.DeviceStorageManagement
{
    internal class DeviceFileCopyService : ICopyDeviceFileService
    {
        private readonly ILogger _logger;
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IConvertPcToFlashDataValueService _convertPcFlashDataValueService;
        private readonly IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;

        public DeviceFileCopyService(ILogFactoryService logFactoryService, IDeviceCommandExecutionService deviceCommandExecutionService,
            IConvertPcToFlashDataValueService convertPcFlashDataValueService, IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
        {
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _deviceCommandExecutionService =
                deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            _convertPcFlashDataValueService = convertPcFlashDataValueService ??
                                              throw new ArgumentNullException(nameof(convertPcFlashDataValueService));
            _convertFlashToPcDataValueService = convertFlashToPcDataValueService ??
                                                throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));
            
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public async Task<bool> TryCopyToDeviceAsync(ICommunicationChannelService communicationChannelService, string fileName,
            byte[] fileContent, string deviceDisplayMessage, CancellationToken cancellationToken)
        {
            if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));

            // The executor keeps the channel as state, so it must be set before any ExecuteAsync
            // call in this method.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;
            // A null or whitespace-only message skips the dialog. The dialog command's own result
            // is not checked, so a failed display does not stop the copy.
            if (!string.IsNullOrWhiteSpace(deviceDisplayMessage))
            {
                // Display the file transfer dialog
                var displayTransferMessage = DeviceCommands.SetInstrumentTransferDialogMessage;
                // If the converter returns null, the dialog command is sent with an empty payload.
                displayTransferMessage.DeviceRawDataPayLoad = _convertPcFlashDataValueService
                    .GetByteArray(DataExchangeDataType.String, deviceDisplayMessage)?.ToList() ?? new List<byte>();
                await _deviceCommandExecutionService.ExecuteAsync(displayTransferMessage, cancellationToken);
            }

            var copyCommand = DeviceCommands.CopyToFile;
            // Allows 2 retransmissions per package; the block size below is 0x8000, that is 32768
            // bytes per block.
            copyCommand.MaximumNumberOfPackageRetransmissions = 2;
            // GetDeviceFileBlob throws for a blank name or a null or empty content, and that
            // exception leaves this method before anything is sent.
            copyCommand.DeviceRawDataPayLoad = GetDeviceFileBlob(fileName, fileContent);
            copyCommand.BlockSize = 0x8000;
            await _deviceCommandExecutionService.ExecuteAsync(copyCommand, cancellationToken);
            // Only the final execution state decides the result: Performed gives true, any other
            // state gives false.
            return copyCommand.ExecutionState == DeviceCommandState.Performed;
        }

        public async Task<(bool IsDeviceConnectionOk, byte[] PhotoRawData)> TryCopyFromDeviceAsync(
            ICommunicationChannelService communicationChannelService, string fileName, string deviceDisplayMessage, CancellationToken cancellationToken)
        {
            if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));

            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;
            if (!string.IsNullOrWhiteSpace(deviceDisplayMessage))
            {
                // Display the file transfer dialog
                var displayTransferMessage = DeviceCommands.SetInstrumentTransferDialogMessage;
                displayTransferMessage.DeviceRawDataPayLoad = _convertPcFlashDataValueService
                    .GetByteArray(DataExchangeDataType.String, deviceDisplayMessage)?.ToList() ?? new List<byte>();
                await _deviceCommandExecutionService.ExecuteAsync(displayTransferMessage, cancellationToken);
            }

            var copyCommand = DeviceCommands.CopyFromFile;
            copyCommand.MaximumNumberOfPackageRetransmissions = 2;
            copyCommand.DeviceRawDataPayLoad = _convertPcFlashDataValueService.GetByteArray(DataExchangeDataType.StringAscii,
                                                   fileName)?.ToList() ??
                                               new List<byte>();
            // Zero-terminates the ASCII name; "PHOTO/AB.jpg" (12 characters) becomes a 13-byte
            // payload.
            copyCommand.DeviceRawDataPayLoad.Add(0);

            await _deviceCommandExecutionService.ExecuteAsync(copyCommand, cancellationToken);
            // The received payload is returned whatever the state, so on failure the caller gets
            // false together with whatever bytes arrived.
            return (copyCommand.ExecutionState == DeviceCommandState.Performed, copyCommand.ReceivedPayloadData.ToArray());
        }

        public async Task<(bool IsDeviceConnectionOk, bool DoesFileExistOnDevice)> DoesFileExistOnDevice(
            ICommunicationChannelService communicationChannelService, string fileName,
            CancellationToken cancellationToken)
        {
            if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));

            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;
            var checkCommand = DeviceCommands.DoesFileExist;
            checkCommand.MaximumNumberOfPackageRetransmissions = 2;
            checkCommand.DeviceRawDataPayLoad = _convertPcFlashDataValueService.GetByteArray(DataExchangeDataType.StringAscii,
                                                    fileName)?.ToList() ??
                                                new List<byte>();
            checkCommand.DeviceRawDataPayLoad.Add(0);

            await _deviceCommandExecutionService.ExecuteAsync(checkCommand, cancellationToken);
            var buf = checkCommand.ReceivedPayloadData.ToArray();
            // The first four bytes of the reply are read as the file size. A size of zero counts
            // as "does not exist", so an empty file on the device also reports false.
            var fileSize = _convertFlashToPcDataValueService.ToUInt32(buf, 0);
            var fileExists = fileSize != 0;
            // fileExists is computed from the reply even when the command did not reach Performed;
            // the first value tells the caller whether to trust it.
            return (checkCommand.ExecutionState == DeviceCommandState.Performed, fileExists);
        }

        /// <summary>
        /// Layout: ASCII name, two zero bytes, the size bytes from the converter, 0xFF up to 512
        /// bytes, then the content. For the 11-character name "PHOTO/X.jpg" with 4 size bytes, the
        /// header holds 11 + 2 + 4 = 17 bytes plus 495 bytes of 0xFF.
        /// </summary>
        private List<byte> GetDeviceFileBlob(string filename, byte[] fileContent)
        {
            if (string.IsNullOrWhiteSpace(filename)) throw new ArgumentNullException(nameof(filename));
            if (fileContent is null) throw new ArgumentNullException(nameof(fileContent));
            if (fileContent.Length == 0) throw new ArgumentOutOfRangeException(nameof(fileContent));
            var buffer = new List<byte>();

            try
            {
                buffer.AddRange(_convertPcFlashDataValueService.GetByteArray(DataExchangeDataType.StringAscii, filename) ?? Array.Empty<byte>());
                buffer.Add(0);
                buffer.Add(0);
                // Array lengths are never negative, so this conversion cannot overflow.
                var fileSize = Convert.ToUInt32(fileContent.Length);
                var blob = _convertPcFlashDataValueService.GetByteArray(fileSize) ?? Array.Empty<byte>();
                buffer.AddRange(blob);
                // Fill with 0xff to file header size
                var fillLen = 512 - buffer.Count;
                for (var i = 0; i < fillLen; i++)
                {
                    buffer.Add(0xff);
                }

                buffer.AddRange(fileContent);
            }
            catch (Exception ex)
            {
                // Logs the exception and rethrows it unchanged, so the caller still receives the
                // original exception.
                _logger.Error(ex, "Failure while building device file blob");
                throw;
            }

            return buffer;
        }
    }
}
