/*
 * Reads the device's directory listing over the context's channel, deserializes it into a
 * DeviceStorage, and can also ask the device for a hash of each listed file. If the listing fails,
 * one quick format is issued and the listing is tried again. A second failure, or a failed format,
 * ends the loop with a null result. When the synchronization settings ask for hashes, each listed
 * file gets its hash written back into that same file object. A file whose hash command fails gets
 * a null hash, and the remaining files are still processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.DeviceServices.Resources;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.JALROVEX.Services.Contracts.FileSystemManagement;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.DeviceStorageManagement
{
    internal class DeviceStorageInformationProviderService : IProvideDeviceStorageInformationService
    {
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        private readonly IDisplayDeviceMessageService _displayDeviceMessageService;
        private readonly IDeserializeFileSystemRawDataService _deserializeFileSystemRawDataService;
        private readonly IConvertFlashToPcDataValueService _convertFlashToPcDataValueService;
        private readonly ILogger _logger;

        public DeviceStorageInformationProviderService(ILogFactoryService logFactoryService,
            IDeviceCommandExecutionService deviceCommandExecutionService, IDisplayDeviceMessageService displayDeviceMessageService,
            IDeserializeFileSystemRawDataService deserializeFileSystemRawDataService, IConvertFlashToPcDataValueService convertFlashDataToPcValueService)
        {
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            _deviceCommandExecutionService =
                deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            _displayDeviceMessageService =
                displayDeviceMessageService ?? throw new ArgumentNullException(nameof(displayDeviceMessageService));
            _deserializeFileSystemRawDataService =
                deserializeFileSystemRawDataService ?? throw new ArgumentNullException(nameof(deserializeFileSystemRawDataService));
            _convertFlashToPcDataValueService = convertFlashDataToPcValueService ??
                                                throw new ArgumentNullException(nameof(convertFlashDataToPcValueService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public async Task<DeviceStorage> GetAsync(IAsagDeviceSynchronizationContext asagDeviceSynchronizationContext,
            CancellationToken cancellationToken)
        {
            if (asagDeviceSynchronizationContext is null) throw new ArgumentNullException(nameof(asagDeviceSynchronizationContext));
            if (asagDeviceSynchronizationContext.CommunicationChannelService is null)
                throw new InvalidOperationException("No communication channel in context to load device storage information");

            DeviceStorage storageMediumData = null;

            // The executor keeps the channel as state, so it must be set before the first command
            // runs.
            _deviceCommandExecutionService.CommunicationChannelService = asagDeviceSynchronizationContext.CommunicationChannelService;

            // doQueryStorageMediumFiles keeps the loop going; isStorageMediumQuickFormatExecuted
            // allows at most one format per call.
            var doQueryStorageMediumFiles = true;
            var isStorageMediumQuickFormatExecuted = false;
            DeviceCommand getDirectoryFilesCommand;
            do
            {
                getDirectoryFilesCommand = DeviceCommands.GetDirectoryFileNames;
                getDirectoryFilesCommand.FirstAcknowledgeTimeout = 5000;
                await _deviceCommandExecutionService.ExecuteAsync(getDirectoryFilesCommand, cancellationToken);
                // Example: the first listing fails, the format succeeds, and the loop runs again.
                // If the second listing also fails, the flag stops the loop and no second format
                // is attempted.
                if (getDirectoryFilesCommand.ExecutionState != DeviceCommandState.Performed)
                {
                    if (isStorageMediumQuickFormatExecuted)
                    {
                        doQueryStorageMediumFiles = false;
                        // In a do-while, continue jumps to the condition, which is now false, so
                        // the loop ends without deserializing and storageMediumData stays null.
                        continue;
                    }

                    _logger.Error("The system can't read the directory content of the external storage. The system is executing a quick format to solve this issue.");
                    var quickFormatCommand = DeviceCommands.QuickFormat;
                    await _deviceCommandExecutionService.ExecuteAsync(quickFormatCommand, cancellationToken);
                    if (quickFormatCommand.ExecutionState != DeviceCommandState.Performed)
                    {
                        doQueryStorageMediumFiles = false;
                        continue;
                    }

                    isStorageMediumQuickFormatExecuted = true;
                    // The loop flag is still true here, so the condition check starts a second
                    // listing attempt.
                    continue;
                }
                else
                {
                    // On success the flag is cleared so the loop ends once this listing has been
                    // deserialized below.
                    doQueryStorageMediumFiles = false;
                }

                var storageMediumRawData = getDirectoryFilesCommand.ReceivedPayloadData.ToArray();
                storageMediumData = _deserializeFileSystemRawDataService.Deserialize(storageMediumRawData);
            } while (doQueryStorageMediumFiles);

            // Check additional storage medium files
            long totalMs = 0;
            long checkedFiles = 0;
            if (asagDeviceSynchronizationContext.DeviceSynchronizationSettings.ComputeFirmwareAdditionalFilesHash)
            {
                // A null storage (the listing failed) or an empty file list skips hashing, so no
                // summary line is logged either.
                if (storageMediumData?.Files?.Any() == true)
                {
                    foreach (var additionalFile in storageMediumData.Files)
                    {
                        // Entries with a blank name are skipped and are not counted in
                        // checkedFiles.
                        if (string.IsNullOrWhiteSpace(additionalFile?.FileName)) continue;
                        // The result of the display call is ignored; a failed message does not
                        // prevent the hash request.
                        await _displayDeviceMessageService.TryDisplayMessageAsync(asagDeviceSynchronizationContext.CommunicationChannelService,
                            StringResources.DeviceStorageInformationProviderService_VerifyDeviceAddtionalFileHash + " " + additionalFile.FileName,
                            cancellationToken);
                        // Produces the same 14-byte NUL-padded ASCII form as
                        // DeviceStorageFileNameBuilderService.
                        var deviceFileName = GetDeviceFileName(additionalFile.FileName);
                        var payLoad = deviceFileName?.ToList() ?? new List<byte>();
                        // The listing command variable is reused for the hash command. Its first
                        // acknowledge timeout of 60000 is twelve times the listing's 5000.
                        getDirectoryFilesCommand = DeviceCommands.GetFileHash;
                        getDirectoryFilesCommand.DeviceRawDataPayLoad = payLoad;
                        getDirectoryFilesCommand.FirstAcknowledgeTimeout = 60000;
                        // Each command is timed on its own and added to totalMs for the summary
                        // below; failed attempts are timed and counted too.
                        var stopWatch = new System.Diagnostics.Stopwatch();
                        stopWatch.Start();
                        await _deviceCommandExecutionService.ExecuteAsync(getDirectoryFilesCommand, cancellationToken);
                        stopWatch.Stop();
                        totalMs += stopWatch.ElapsedMilliseconds;
                        checkedFiles++;
                        if (getDirectoryFilesCommand.ExecutionState != DeviceCommandState.Performed)
                        {
                            _logger.Debug("Computing hash for file \"" + additionalFile.FileName + "\" failed.");
                            // A failure only clears this file's hash; the loop goes on with the
                            // next file.
                            additionalFile.FileHash = null;
                        }
                        else
                        {
                            _logger.Debug($"Computing hash for file \"{additionalFile.FileName}\" took {stopWatch.ElapsedMilliseconds:N0} ms");
                            // The whole reply is the hash.
                            var fileHash = getDirectoryFilesCommand.ReceivedPayloadData.ToArray();
                            // The whole reply is converted, using its full length as the element
                            // count.
                            additionalFile.FileHash = _convertFlashToPcDataValueService.ToUInt8Array(fileHash, fileHash.Length);
                        }
                    }
                    // Example: three files taking 90000 ms in total are logged as 1.5 minutes.
                    _logger.Debug($"Check for {checkedFiles} files took {TimeSpan.FromMilliseconds(totalMs).TotalMinutes:N1} minutes.");
                }
            }

            return storageMediumData;
        }

        /// <summary>
        /// For "A.BIN" this returns the 5 ASCII letters followed by 9 zero bytes; names longer than
        /// 14 characters are not shortened.
        /// </summary>
        private byte[] GetDeviceFileName(string filename)
        {
            if (filename == null) throw new ArgumentNullException(nameof(filename));
            var receiversFileName = filename.PadRight(14, '\0');
            var buffer = System.Text.Encoding.ASCII.GetBytes(receiversFileName);
            return buffer;
        }
    }
}
