/*
 * Turns a raw byte array into a DeviceStorage in two steps. First the flash data loader parses the
 * bytes, then the storage converter builds the DeviceStorage from the parsed flash data. If
 * parsing fails, an empty, freshly constructed DeviceStorage is returned instead of an exception.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Services.Contracts.FileSystemManagement;
using QuareVel.JALROVEX.Services.Contracts.FileSystemManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using System;

namespace QuareVel.JALROVEX.Services.FileSystemManagement
{
    internal class FileSystemRawDataDeserializationService : IDeserializeFileSystemRawDataService
    {
        private readonly ILoadFlashDataService _flashDataLoadService;
        private readonly IConvertFileSystemStorageRawDataService _fileSystemStorageConverterService;

        public FileSystemRawDataDeserializationService(ILoadFlashDataService flashDataLoadService, IConvertFileSystemStorageRawDataService fileSystemStorageConverterService)
        {
            _flashDataLoadService = flashDataLoadService ?? throw new ArgumentNullException(nameof(flashDataLoadService));
            _fileSystemStorageConverterService = fileSystemStorageConverterService ?? throw new ArgumentNullException(nameof(fileSystemStorageConverterService));
        }

        public DeviceStorage Deserialize(byte[] rawData)
        {
            if (rawData == null)
            {
                throw new ArgumentNullException(nameof(rawData));
            }

            // Created up front so the failed-load path has an empty storage to hand back.
            DeviceStorage fileSystemStorage = new DeviceStorage();

            // TryLoad reports failure through its return value, so an unreadable buffer ends here
            // rather than throwing.
            if (!_flashDataLoadService.TryLoad(rawData, false, out IFlashData flashData))
            {
                return fileSystemStorage;
            }

            // On success the converter's result replaces the empty placeholder and is returned as
            // it is.
            fileSystemStorage = _fileSystemStorageConverterService.Convert(flashData);

            return fileSystemStorage;
        }
    }
}
