/*
 * Encodes single fields into the flash byte layout that FlashDataReaderService reads back: a
 * two-byte field number, a two-byte payload length and then the payload, each number converted by
 * the PC-to-flash converter. One overload reads the value from a record property described by
 * entity field information and clips it to that field's maximum length. The other takes the field
 * number, data type and value directly. Both return false with an empty array for the Empty data
 * type or when conversion throws.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Services.RawData
{
    using System;
    using System.Linq;
    using JALROVEX.FlashData.Internal.Contracts.Model;
    using JALROVEX.FlashData.Internal.Contracts.Services.RawData;
    using DataExchangeManagement.Model;
    using FlashDataManagement.Contracts.Services.ValueConverter;
    using Infrastructure.Annotations;
    using Infrastructure.Logging.Contracts.Services;
    using Infrastructure.Logging.Model;
    using Infrastructure.Logging.Services;

    internal class InstrumentRawDataFieldCreationService : ICreateInstrumentRawDataFieldService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);
        private readonly IConvertPcToFlashDataValueService _pcToFlashDataValueConverterService;

        public InstrumentRawDataFieldCreationService([NotNull]IConvertPcToFlashDataValueService pcToFlashDataValueConverterService)
        {
            if (pcToFlashDataValueConverterService == null)
            {
                throw new ArgumentNullException(nameof(pcToFlashDataValueConverterService));
            }

            this._pcToFlashDataValueConverterService = pcToFlashDataValueConverterService;
        }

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
            // Preset so every early return leaves a non-null array.
            rawData = new byte[] { };

            if (entityTypeInformation.DataExchangeDataType == DataExchangeDataType.Empty)
            {
                return false;
            }

            try
            {
                // The value is read by reflection from the record itself, so the described
                // property must exist on the record's type.
                var value = entityTypeInformation.PropertyInfo.GetValue(flashDataRecord);
                if (value == null)
                {
                    // A property with no value produces no bytes but still counts as success, so
                    // the caller can treat the field as absent rather than as an error.
                    return true;
                }

                var payload = this._pcToFlashDataValueConverterService.GetByteArray(entityTypeInformation.DataExchangeDataType, value);
                var ufn = this._pcToFlashDataValueConverterService.GetByteArray(DataExchangeDataType.UInt16, entityTypeInformation.UniqueFieldNumber).ToArray();

                // Clip payload based on max length
                var length = payload.Length;
                // A MaxLength of zero or less means no limit. Example: a 10-byte payload with
                // MaxLength 6 writes a length of 6, copies the first 6 bytes and yields a 10-byte
                // field.
                if (entityTypeInformation.MaxLength > 0)
                {
                    length = Math.Min(payload.Length, entityTypeInformation.MaxLength);
                }
                var payLoadLength = this._pcToFlashDataValueConverterService.GetByteArray(DataExchangeDataType.UInt16, (ushort)length).ToArray();

                /*
                 * We now have the UFN, the length of the payload (payload.Length) and the payload itself --> generate the binary representation.
                 * Pattern: UFN -> LENGTH -> PAYLOAD (fix order) and take just as much of payload bytes (with max size!)
                 */
                var totalLength = 4 + length;
                // Four header bytes come first, then the payload; the reader expects the payload
                // to start at offset 4.
                rawData = new byte[totalLength];

                System.Array.Copy(ufn, 0, rawData, 0, ufn.Length);
                System.Array.Copy(payLoadLength, 0, rawData, 2, payLoadLength.Length);
                System.Array.Copy(payload, 0, rawData, 4, length);
            }
            catch (Exception exception)
            {
                // Conversion errors are logged with the field number in hex and reported through
                // the return value instead of being thrown.
                Logger.Error(exception, $"Failure while creating raw data for field 0x{entityTypeInformation.UniqueFieldNumber:X}");
                rawData = new byte[] { };
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the overload above, no MaxLength applies here; the whole converted payload is
        /// written.
        /// </summary>
        public bool TryCreate(ushort uniqueFieldNumber, DataExchangeDataType dataType, object pcFieldPayLoad, out byte[] rawData)
        {
            if (dataType == DataExchangeDataType.Empty)
            {
                rawData = new byte[] { };
                return false;
            }

            try
            {
                var ufn = this._pcToFlashDataValueConverterService.GetByteArray(DataExchangeDataType.UInt16, uniqueFieldNumber);

                var payload = this._pcToFlashDataValueConverterService.GetByteArray(dataType, pcFieldPayLoad);

                // Clip payload since the length is hardcoded to uint16
                ushort length = (ushort)payload.Length;

                var payLoadLength = this._pcToFlashDataValueConverterService.GetByteArray(DataExchangeDataType.UInt16, length);

                /*
                 * We now have the UFN, the length of the payload and the payload itself --> generate the binary representation.
                 * Pattern: UFN -> LENGTH -> PAYLOAD (fix order)
                 */
                var totalLength = 4 + length;
                // Example: a 3-byte payload gives a 7-byte field, with the UFN at 0-1, the length
                // 3 at 2-3 and the payload at 4-6.
                rawData = new byte[totalLength];

                System.Array.Copy(ufn, 0, rawData, 0, ufn.Length);
                System.Array.Copy(payLoadLength, 0, rawData, 2, payLoadLength.Length);
                System.Array.Copy(payload, 0, rawData, 4, length);
            }
            catch (Exception exception)
            {
                // Any exception, including one from the converter, ends in an empty array and
                // false.
                Logger.Error(exception, $"Failure while creating raw data for field 0x{uniqueFieldNumber:X}");
                rawData = new byte[] { };
                return false;
            }

            return true;
        }
    }
}
