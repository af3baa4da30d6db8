/*
 * Encodes a single field as a fixed prefix followed by its payload. The prefix holds the unique
 * field number and the payload length, both produced through the UInt16 conversion. One overload
 * reads the value from a record property described by entity metadata and can pad or truncate it.
 * The other takes the field number, data type and value directly and treats an empty payload as a
 * failure. Both overloads log any exception and return false with an empty array.
 */
using System;
using System.Linq;

using QuareVel.Logger.Contracts.Services;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Entity;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.RawData;

internal class InstrumentRawDataFieldCreationService : ICreateInstrumentRawDataFieldService
{
    private readonly ILogger _logger;
    private readonly IConvertPcToFlashDataValueService _pcToFlashDataValueConverterService;

    public InstrumentRawDataFieldCreationService(ILogFactoryService logFactoryService, IConvertPcToFlashDataValueService pcToFlashDataValueConverterService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _pcToFlashDataValueConverterService = pcToFlashDataValueConverterService ?? throw new ArgumentNullException(nameof(pcToFlashDataValueConverterService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Returns true with an empty array when the property value is null. Callers can then tell an
    /// omitted field apart from a failure by checking the length.
    /// </summary>
    public bool TryCreate(IFlashDataRecord flashDataRecord, EntityFieldTypeInformation entityTypeInformation, out byte[] rawData)
    {
        if (flashDataRecord == null)
        {
            throw new ArgumentNullException(nameof(flashDataRecord));
        }

        if (entityTypeInformation == null)
        {
            throw new ArgumentNullException(nameof(entityTypeInformation));
        }

        rawData = [];

        // Without a data type or a property there is nothing to read or convert, so this counts as
        // a failure rather than an omitted field.
        if (entityTypeInformation.DataExchangeDataType == DataExchangeDataType.Empty || entityTypeInformation.PropertyInfo == null)
        {
            return false;
        }

        try
        {
            // The value is read by reflection from the record's runtime object. Any exception this
            // throws is handled by the catch below.
            var pcValue = entityTypeInformation.PropertyInfo.GetValue(flashDataRecord);

            if (pcValue == null)
            {
                return true;
            }

            // A null conversion result becomes an empty payload. The field is then still written,
            // as a bare four-byte prefix with length zero.
            var fieldPayloadData = _pcToFlashDataValueConverterService.GetByteArray(entityTypeInformation.DataExchangeDataType, pcValue) ?? [];

            // An odd, non-empty payload gets one extra byte. The new array starts zeroed, so the
            // appended byte is 0, and a 5-byte value becomes 6 bytes.
            if (entityTypeInformation.PadToEvenLength && fieldPayloadData != null && fieldPayloadData.Any() && fieldPayloadData.Length % 2 != 0)
            {
                var copy = new byte[fieldPayloadData.Length + 1];
                Array.Copy(fieldPayloadData, copy, fieldPayloadData.Length);
                fieldPayloadData = copy;
            }

            var fieldNumberData = _pcToFlashDataValueConverterService.GetByteArray(DataExchangeDataType.UInt16, entityTypeInformation.UniqueFieldNumber) ?? [];
            var fieldLengthInByte = fieldPayloadData.Length;

            // A positive MaxLength cuts the payload down, and zero or less means no limit. For
            // example, a 10-byte payload with MaxLength 8 is written as 8 bytes, and only its
            // first 8 bytes are copied. This runs after padding, so the truncated length can be
            // odd again.
            if (entityTypeInformation.MaxLength > 0)
            {
                fieldLengthInByte = Math.Min(fieldPayloadData.Length, entityTypeInformation.MaxLength);
            }

            var fieldLengthData = _pcToFlashDataValueConverterService.GetByteArray(DataExchangeDataType.UInt16, (ushort)fieldLengthInByte) ?? [];

            // Four bytes cover the field number and the length, so a 6-byte payload yields a
            // 10-byte field.
            var totalFieldLength = 4 + fieldLengthInByte;

            rawData = new byte[totalFieldLength];

            // The fixed offsets 0, 2 and 4 rely on each UInt16 encoding being two bytes long. A
            // longer encoding would overflow the array, and the catch below would report that as a
            // failure.
            Array.Copy(fieldNumberData, 0, rawData, 0, fieldNumberData.Length);
            Array.Copy(fieldLengthData, 0, rawData, 2, fieldLengthData.Length);
            Array.Copy(fieldPayloadData, 0, rawData, 4, fieldLengthInByte);
        }
        catch (Exception e)
        {
            _logger.Error(e, $"Failure while creating raw data for field 0x{entityTypeInformation.UniqueFieldNumber:X}");

            rawData = [];

            return false;
        }

        return true;
    }

    /// <summary>
    /// Used for header fields whose values are supplied by the caller. A null or empty encoding of
    /// any part counts as a failure here, unlike the property-based overload.
    /// </summary>
    public bool TryCreate(ushort uniqueFieldNumber, DataExchangeDataType dataType, object pcFieldPayLoad, out byte[] rawData)
    {
        if (dataType == DataExchangeDataType.Empty)
        {
            rawData = [];
            return false;
        }

        try
        {
            var fieldNumberData = _pcToFlashDataValueConverterService.GetByteArray(DataExchangeDataType.UInt16, uniqueFieldNumber);
            var fieldPayloadData = _pcToFlashDataValueConverterService.GetByteArray(dataType, pcFieldPayLoad);
            // A null payload gives length 0 only so the next lines can run. The check below then
            // rejects it.
            var fieldLengthInByte = (ushort)(fieldPayloadData?.Length ?? 0);
            var fieldLengthData = _pcToFlashDataValueConverterService.GetByteArray(DataExchangeDataType.UInt16, fieldLengthInByte);
            var totalFieldLength = 4 + fieldLengthInByte;

            if (fieldNumberData?.Any() != true || fieldLengthData?.Any() != true || fieldPayloadData?.Any() != true)
            {
                rawData = [];
                return false;
            }

            // The array is allocated only once all three parts are known to be non-empty.
            rawData = new byte[totalFieldLength];

            Array.Copy(fieldNumberData, 0, rawData, 0, fieldNumberData.Length);
            Array.Copy(fieldLengthData, 0, rawData, 2, fieldLengthData.Length);
            Array.Copy(fieldPayloadData, 0, rawData, 4, fieldLengthInByte);
        }
        catch (Exception e)
        {
            _logger.Error(e, $"Failure while creating raw data for field 0x{uniqueFieldNumber:X}");

            rawData = [];

            return false;
        }

        return true;
    }
}
