/*
 * Builds the complete raw bytes of one flash record from entity metadata looked up for the
 * record's runtime type. The ordinary fields are encoded first into a payload, in ascending
 * field-number order. The header fields from 0x6003 to 0x600A follow. The obsolete state, firmware
 * version and creation date get values set here, while the others are read from the record. Sync,
 * record identifier and data block length fields then go in front, and header and payload are
 * copied after them into one array sized from the computed record length. Encoding of each field
 * is delegated to the field creation service.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Entity;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.RawData;

internal class InstrumentRawDataRecordCreationService : ICreateInstrumentRawDataRecordService
{
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly IProvideEntityInformationService _entityInformationProviderService;
    private readonly ICreateInstrumentRawDataFieldService _instrumentRawDataFieldCreationService;

    /// <summary>
    /// common header fields
    /// </summary>
    private const ushort UfnSync = 0x6000;
    private const ushort UfnRecordIdentifier = 0x6001;
    private const ushort UfnDataBlockLength = 0x6002;
    private const ushort UfnObsoleteState = 0x6003;
    private const ushort UfnFirmwareVersion = 0x6008;
    private const ushort UfnCreationDate = 0x6009;
    private const ushort UfnSdkVersionNumber = 0x600A;

    private const ushort Sync = 0xC3C3;
    private const ushort ValidRecordState = 0xFFFF;
    private const ushort InvalidRecordState = 0xFF00;

    /// <summary>
    /// Fields in this set are kept out of the payload. Those from 0x6003 upward are written by the
    /// header loop instead, and the first three are built separately as the fixed prefix.
    /// </summary>
    private readonly HashSet<ushort> _rawDataRecordHeaderFields = new()
    {
        UfnSync,
        UfnRecordIdentifier,
        UfnDataBlockLength,
        UfnObsoleteState,
        0x6004,
        0x6005,
        0x6006,
        0x6007,
        UfnFirmwareVersion,
        UfnCreationDate,
        UfnSdkVersionNumber
    };

    public InstrumentRawDataRecordCreationService(IProvideEntityInformationService entityInformationProviderService, ICreateInstrumentRawDataFieldService instrumentRawDataFieldCreationService, IProvideDateTimeInformation dateTimeInformationService)
    {
        _entityInformationProviderService = entityInformationProviderService ?? throw new ArgumentNullException(nameof(entityInformationProviderService));
        _instrumentRawDataFieldCreationService = instrumentRawDataFieldCreationService ?? throw new ArgumentNullException(nameof(instrumentRawDataFieldCreationService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
    }

    /// <summary>
    /// isValidRecordState only selects which obsolete-state value is written. It returns false when
    /// metadata is missing, when the sync or length fields cannot be encoded, or when no record
    /// identifier can be found.
    /// </summary>
    public bool TryCreate(IFlashDataRecord flashDataRecord, out byte[] rawData, bool isValidRecordState = true)
    {
        if (flashDataRecord == null)
        {
            throw new ArgumentNullException(nameof(flashDataRecord));
        }

        rawData = [];

        if (!_entityInformationProviderService.TryGet(flashDataRecord.GetType(), out var entityInformation) || entityInformation?.EntityFieldTypeInformation?.Any() != true)
        {
            return false;
        }

        // The payload holds every non-header field in ascending field-number order, which gives
        // the record a fixed field layout.
        var valueTypes = entityInformation.EntityFieldTypeInformation.Where(f => !_rawDataRecordHeaderFields.Contains(f.UniqueFieldNumber)).OrderBy(eft => eft.UniqueFieldNumber);
        var recordPayloadData = new List<byte>();

        foreach (var valueType in valueTypes)
        {
            var fieldUfn = valueType.UniqueFieldNumber;

            if (fieldUfn == 0)
            {
                continue;
            }

            // Fields that fail or that are null, and so come back empty, are dropped silently.
            // This means the payload only contains fields that have values.
            if (_instrumentRawDataFieldCreationService.TryCreate(flashDataRecord, valueType, out var fieldRawData) && fieldRawData.Length != 0)
            {
                recordPayloadData.AddRange(fieldRawData);
            }
        }

        var recordPayloadLength = (ushort)recordPayloadData.Count;
        var headerData = new List<byte>();

        // This walks 0x6003 through 0x600A inclusive, eight numbers. A header field is written
        // only when the entity declares it.
        for (var headerUfn = UfnObsoleteState; headerUfn <= UfnSdkVersionNumber; headerUfn++)
        {
            var headerValueType = entityInformation.EntityFieldTypeInformation.FirstOrDefault(f => f.UniqueFieldNumber == headerUfn);

            if (headerValueType == null)
            {
                continue;
            }

            byte[] fieldRawData;

            // The record's own state value is ignored. 0xFFFF is written when the record is valid,
            // and 0xFF00 otherwise.
            if (headerUfn == UfnObsoleteState)
            {
                var readouts = isValidRecordState ? ValidRecordState : InvalidRecordState;

                if (_instrumentRawDataFieldCreationService.TryCreate(UfnObsoleteState, DataExchangeDataType.UInt16, readouts, out fieldRawData))
                {
                    headerData.AddRange(fieldRawData);
                }
            }
            else if (headerUfn == UfnFirmwareVersion)
            {
                // The firmware version field is always written with value 0, whatever the record
                // holds.
                ushort flashDataRecordVersion = 0;
                if (_instrumentRawDataFieldCreationService.TryCreate(UfnFirmwareVersion, DataExchangeDataType.UInt16, flashDataRecordVersion, out fieldRawData))
                {
                    headerData.AddRange(fieldRawData);
                }
            }
            else if (headerUfn == UfnCreationDate)
            {
                // The current time is used unless the record's property holds a DateTime, for
                // example when that property is null.
                var dateTime = _dateTimeInformationService.Now;

                if (headerValueType.PropertyInfo?.GetValue(flashDataRecord) is DateTime flashDataRecordDateTime)
                {
                    dateTime = flashDataRecordDateTime;
                }

                if (_instrumentRawDataFieldCreationService.TryCreate(UfnCreationDate, DataExchangeDataType.DateTime, dateTime, out fieldRawData))
                {
                    headerData.AddRange(fieldRawData);
                }
            }
            else
            {
                if (_instrumentRawDataFieldCreationService.TryCreate(flashDataRecord, headerValueType, out fieldRawData))
                {
                    if (fieldRawData.Length == 0)
                    {
                        continue;
                    }

                    headerData.AddRange(fieldRawData);
                }
            }
        }

        var headerLength = (ushort)headerData.Count;
        // The 18 bytes are the sync, record identifier and data block length fields, each a
        // four-byte prefix plus a two-byte value. For example, a 20-byte header and a 100-byte
        // payload give 138. The length written into the record therefore covers the whole record,
        // including these fields.
        var recordLength = (ushort)(18 + headerLength + recordPayloadLength);

        if (!_instrumentRawDataFieldCreationService.TryCreate(UfnSync, DataExchangeDataType.UInt16, Sync, out var syncData) ||
            !_instrumentRawDataFieldCreationService.TryCreate(UfnDataBlockLength, DataExchangeDataType.UInt16, recordLength, out var dataBlockLengthData))
        {
            return false;
        }

        ushort? recordIdentifier = null;

        // A positive identifier on the record wins. Otherwise the first identifier declared for
        // the entity is used, or null if none are declared.
        if (flashDataRecord.RecordIdentifier > 0)
        {
            recordIdentifier = flashDataRecord.RecordIdentifier;
        }
        else
        {
            recordIdentifier = entityInformation.RecordIdentifiers?.FirstOrDefault();
        }

        // Entities with several possible identifiers take theirs from the TestTypeCode property.
        // This applies when the property's text form parses as a ushort, and it replaces even an
        // identifier set on the record.
        if ((entityInformation.RecordIdentifiers?.Count ?? 0) > 1)
        {
            var testTypeCode = entityInformation.EntityFieldTypeInformation.FirstOrDefault(e => string.CompareOrdinal(e.PropertyName, "TestTypeCode") == 0);
            var testTypeCodeValue = testTypeCode?.PropertyInfo?.GetValue(flashDataRecord);

            if (testTypeCodeValue != null)
            {
                if (ushort.TryParse($"{testTypeCodeValue}", out var varyingRecordIdentifier))
                {
                    recordIdentifier = varyingRecordIdentifier;
                }
            }
        }

        if (!recordIdentifier.HasValue || !_instrumentRawDataFieldCreationService.TryCreate(UfnRecordIdentifier, DataExchangeDataType.UInt16, recordIdentifier.Value, out var recordIdentifierData))
        {
            return false;
        }

        // The layout is the sync field, then the record identifier, then the data block length,
        // then the header, then the payload, with a running offset tracking each copy.
        var flashRecordRawData = new byte[recordLength];

        var index = 0;
        Array.Copy(syncData, 0, flashRecordRawData, index, syncData.Length);
        index += syncData.Length;
        Array.Copy(recordIdentifierData, 0, flashRecordRawData, index, recordIdentifierData.Length);
        index += recordIdentifierData.Length;
        Array.Copy(dataBlockLengthData, 0, flashRecordRawData, index, dataBlockLengthData.Length);
        index += syncData.Length;

        Array.Copy(headerData.ToArray(), 0, flashRecordRawData, index, headerLength);
        index += headerLength;
        Array.Copy(recordPayloadData.ToArray(), 0, flashRecordRawData, index, recordPayloadLength);

        rawData = flashRecordRawData;

        return true;
    }
}
