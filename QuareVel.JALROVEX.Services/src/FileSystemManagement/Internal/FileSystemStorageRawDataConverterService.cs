/*
 * Turns a device's flash data into a DeviceStorage listing of files and free space. Convert reads
 * only the first flash data record. It sorts the 0xC101 fields (deserialized as string names) and
 * the 0xC104 fields (deserialized as uint sizes) by sequence number and pairs them by position.
 * Free space comes from the lowest-numbered 0xC103 field. A missing record, no name fields or
 * unequal field counts return a DeviceStorage with nothing set.
 */
namespace QuareVel.JALROVEX.Services.FileSystemManagement.Internal;

using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Services.Contracts.FileSystemManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using System;
using System.Collections.Generic;
using System.Linq;

internal class FileSystemStorageRawDataConverterService
    : IConvertFileSystemStorageRawDataService
{
    private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;

    public FileSystemStorageRawDataConverterService(IDeserializeDeviceRawDataService deviceRawDataDeserializationService)
    {
        _deviceRawDataDeserializationService = deviceRawDataDeserializationService
            ?? throw new ArgumentNullException(nameof(deviceRawDataDeserializationService));
    }

    public DeviceStorage Convert(IFlashData flashData)
    {
        if (flashData is null)
        {
            throw new ArgumentNullException(nameof(flashData));
        }

        var deviceStorage = new DeviceStorage();
        // Any records after the first are ignored. An empty record list yields a default
        // DeviceStorage.
        var flashDataRecord = flashData.FlashDataRecords.FirstOrDefault();
        if (flashDataRecord is null)
        {
            return deviceStorage;
        }

        // A missing field list becomes an empty array, so the check below treats it the same as
        // having no fields.
        var fileNameFlashDataFields = flashDataRecord.Get(0xC101)?.OrderBy(fdf => fdf?.SequenceNumber).ToArray() ?? Array.Empty<IFlashDataField>();
        var fileSizeFlashDataFields = flashDataRecord.Get(0xC104)?.OrderBy(fdf => fdf?.SequenceNumber).ToArray() ?? Array.Empty<IFlashDataField>();
        // For example, three name fields and two size fields return storage with no file list set.
        if (fileNameFlashDataFields.Length == 0 || fileNameFlashDataFields.Length != fileSizeFlashDataFields.Length)
        {
            return deviceStorage;
        }

        var deviceStorageEntries = new List<DeviceStorageEntry>();
        var length = fileNameFlashDataFields.Length;
        for (var count = 0; count < length; count++)
        {
            var fileName = fileNameFlashDataFields.ElementAt(count);
            var fileSize = fileSizeFlashDataFields.ElementAt(count);

            // A pair is skipped when either field or its raw data is null, so Files can hold fewer
            // entries than there were fields.
            if (fileName?.RawData is not null
                && fileSize is { RawData: not null })
            {
                var name = _deviceRawDataDeserializationService.Deserialize(QuareVel.DataExchange.Model.DataExchangeDataType.String, fileName.RawData);
                var size = _deviceRawDataDeserializationService.Deserialize<uint>(fileSize.RawData);
                var deviceStorageEntry = new DeviceStorageEntry
                {
                    FileName = name,
                    FileSize = size.GetValueOrDefault()
                };
                deviceStorageEntries.Add(deviceStorageEntry);
            }
        }

        deviceStorage.Files = deviceStorageEntries;

        var flashDataFieldFreeSpace = flashDataRecord.Get(0xC103)?.OrderBy(fdf => fdf?.SequenceNumber).FirstOrDefault();
        // Without a 0xC103 field that has raw data and deserializes to a value, BytesFree keeps
        // its DeviceStorage default.
        if (flashDataFieldFreeSpace?.RawData is not null)
        {
            var freeSpace = _deviceRawDataDeserializationService.Deserialize<uint>(flashDataFieldFreeSpace.RawData);
            if (freeSpace.HasValue)
            {
                deviceStorage.BytesFree = freeSpace.Value;
            }
        }

        return deviceStorage;
    }
}
