using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.RawData;
using QuareVel.DataExchangeManagement.Contracts.Services.EntityInfo;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.JALROVEX.FlashData.Internal.Services.RawData
{
    /// <summary>
    /// Service for converting flash data records into raw binary instrument data packages.
    /// </summary>
    internal class InstrumentRawDataRecordCreationService : ICreateInstrumentRawDataRecordService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        /// Service for providing date and time information.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        /// <summary>
        /// Service for providing <see cref="EntityInformation"/> data.
        /// </summary>
        private readonly IProvideEntityInformationService _entityInformationProviderService;

        /// <summary>
        /// Service for creating raw data fields.
        /// </summary>
        private readonly ICreateInstrumentRawDataFieldService _instrumentRawDataFieldCreationService;

        /// <summary>
        /// Unique field number for 'sync'.
        /// </summary>
        private const ushort UfnSync = 0x6000;

        /// <summary>
        /// Unique field number for 'record identifier'.
        /// </summary>
        private const ushort UfnRecordIdentifier = 0x6001;

        /// <summary>
        /// Unique field number for 'data length'.
        /// </summary>
        private const ushort UfnDataBlockLength = 0x6002;

        /// <summary>
        /// Unique field number for 'obsoletion state'.
        /// </summary>
        private const ushort UfnObsoletionState = 0x6003;

        /// <summary>
        /// Unique field number for 'firmware version'.
        /// </summary>
        private const ushort UfnFirmwareVersion = 0x6008;

        /// <summary>
        /// Unique field number for 'creation date'.
        /// </summary>
        private const ushort UfnCreationDate = 0x6009;

        /// <summary>
        /// Sync.
        /// </summary>
        private const ushort Sync = 0xC3C3;

        /// <summary>
        /// Represents the <c>valid</c> state according to specification.
        /// </summary>
        private const ushort ObsoletionStateValid = 0xFFFF;

        /// <summary>
        /// Represents the <c>invalid</c> state according to specification.
        /// </summary>
        private const ushort ObsoletionStateInvalid = 0xFF00;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentRawDataRecordCreationService"/> class.
        /// </summary>
        /// <param name="entityInformationProviderService">Service for providing <see cref="EntityInformation"/> data.</param>
        /// <param name="instrumentRawDataFieldCreationService">Service for creating raw data fields.</param>
        /// <param name="dateTimeInformationService">Service for providing date and time information.</param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="entityInformationProviderService"/> is <c>null</c>.
        /// If <paramref name="instrumentRawDataFieldCreationService"/> is <c>null</c>.
        /// If <paramref name="dateTimeInformationService"/> is <c>null</c>.
        /// </exception>
        public InstrumentRawDataRecordCreationService([NotNull] IProvideEntityInformationService entityInformationProviderService,
                                                      [NotNull] ICreateInstrumentRawDataFieldService instrumentRawDataFieldCreationService,
                                                      [NotNull] IProvideDateTimeInformation dateTimeInformationService)
        {
            if (entityInformationProviderService == null) throw new ArgumentNullException(nameof(entityInformationProviderService));
            if (instrumentRawDataFieldCreationService == null) throw new ArgumentNullException(nameof(instrumentRawDataFieldCreationService));
            if (dateTimeInformationService == null) throw new ArgumentNullException(nameof(dateTimeInformationService));

            _entityInformationProviderService = entityInformationProviderService;
            _instrumentRawDataFieldCreationService = instrumentRawDataFieldCreationService;
            _dateTimeInformationService = dateTimeInformationService;
        }

        /// <summary>
        /// Tries to create a raw data package based on the given <paramref name="flashDataRecord"/>.
        /// </summary>
        /// <param name="flashDataRecord">The flash data record that should be converted.</param>
        /// <param name="rawData">The resulting raw data.</param>
        /// <param name="validObsoletionState">Set this to <c>True</c>, if the <paramref name="flashDataRecord"/> is valid. False otherwise.</param>
        /// <returns>
        /// A value indicating whether the creation was successful or not.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="flashDataRecord"/> is <c>null</c>.
        /// </exception>
        /// <remarks>
        /// rawData package layout:
        /// <code>
        ///     +-------------------+-------+------------+
        ///     | type              | bytes | value      |
        ///     +-------------------+-------+------------+
        ///     | uint16            |     2 | 0xC3C3     |     ufn 0x6000: sync
        ///     +-------------------+-------+------------+
        ///     | uint16            |     2 | 0xXXXX     |     ufn 0x6001: record identifier
        ///     +-------------------+-------+------------+
        ///     | uint16            |     2 |            |     ufn 0x6002: data block length
        ///     |                   |       |            |     !this is the length of the relevant data
        ///     |                   |       |            |      fields without this header and without
        ///     |                   |       |            |      the ufn/type/length bytes of each
        ///     |                   |       |            |      relevant data field!
        ///     +-------------------+-------+------------+
        ///     | uint16            |     2 |            |     ufn 0x6003: obsoletion state
        ///     |                   |       |            |     0xff00 = invalid
        ///     |                   |       |            |     0xffff = valid
        ///     +-------------------+-------+------------+
        ///     | uint16            |     2 |            |     ufn 0x6008: firmware version
        ///     |                   |       |            |     set this to 0
        ///     +-------------------+-------+------------+
        ///     | date              |       | now        |     ufn 0x6009: creation date
        ///     +-------------------+-------+------------+
        ///     
        ///     
        ///      Relevant record fields of the identified DataExchangeEntity:
        ///     +-------------------+-------+-----+------+--------+-------+
        ///     | type              | bytes | ufn | type | length | value |
        ///     +-------------------+-------+-----+------+--------+-------+
        ///     | (varying types)   |     n | u16 | u16  | u16    | nn... |
        ///     +-------------------+-------+-----+------+--------+-------+
        /// </code>
        /// </remarks>
        public bool TryCreate(IFlashDataRecord flashDataRecord, out byte[] rawData, bool validObsoletionState = true)
        {
            if (flashDataRecord == null) throw new ArgumentNullException(nameof(flashDataRecord));

            // Every early return leaves rawData as an empty array rather than null.
            rawData = new byte[0];

            EntityInformation entityInformation;
            // Fails without output when the record type is unknown or has no field descriptions;
            // rawData stays an empty array.
            if (!_entityInformationProviderService.TryGet(flashDataRecord.GetType(), out entityInformation) ||
                entityInformation?.EntityFieldTypeInformation == null ||
                !entityInformation.EntityFieldTypeInformation.Any())
            {
                return false;
            }

            // Only fields numbered above the creation date (0x6009) count as record data; the
            // header range 0x6003 to 0x6009 is handled separately below, and ordering by field
            // number gives the layout the instrument expects.
            var relevantFields = entityInformation.EntityFieldTypeInformation
                                                  .Where(f => f.UniqueFieldNumber > UfnCreationDate)
                                                  .OrderBy(eft => eft.UniqueFieldNumber);

            // 1. write relevant data fields into rawDataFields array
            var rawDataFields = new List<byte>();
            foreach (var eft in relevantFields)
            {
                var ufn = eft.UniqueFieldNumber;
                // Fields above 0x6009 always pass this test, so it only matters if the filter
                // above is widened.
                if (ufn < UfnSync || ufn == 0) continue; // filter ufn < 0x6000 or ufn == 0 (not set)
                byte[] fieldData;
                // A field that cannot be encoded, or encodes to nothing, is left out without
                // failing the whole package.
                if (_instrumentRawDataFieldCreationService.TryCreate(flashDataRecord, eft, out fieldData) &&
                    fieldData.Length > 0)
                {
                    rawDataFields.AddRange(fieldData);
                }
            }

            // The cast wraps without warning if the data fields exceed 65535 bytes.
            var rawDataFieldsLength = (ushort)rawDataFields.Count;


            // 2. generate additional header fields
            var headerFields = new List<byte>();
            // Walks every number from 0x6003 to 0x6009 in order, so header fields appear sorted;
            // numbers the entity does not declare are skipped, which leaves out gaps such as
            // 0x6004 to 0x6007 unless they are defined.
            for (var headerUfn = UfnObsoletionState; headerUfn <= UfnCreationDate; ++headerUfn)
            {
                var eft = entityInformation.EntityFieldTypeInformation.FirstOrDefault(f => f.UniqueFieldNumber == headerUfn);
                if (eft == null) continue;

                byte[] fieldData;
                // The obsoletion state, firmware version and creation date are only written when
                // the entity declares them, but their values come from this call rather than from
                // the record.
                if (headerUfn == UfnObsoletionState)
                {
                    // the 'obsoletion state' field
                    if (_instrumentRawDataFieldCreationService.TryCreate(UfnObsoletionState,
                                                                         DataExchangeDataType.UInt16,
                                                                         validObsoletionState ? ObsoletionStateValid : ObsoletionStateInvalid,
                                                                         out fieldData))
                    {
                        headerFields.AddRange(fieldData);
                    }
                }
                else if (headerUfn == UfnFirmwareVersion)
                {
                    // the 'firmware version' field
                    if (_instrumentRawDataFieldCreationService.TryCreate(UfnFirmwareVersion,
                                                                         DataExchangeDataType.UInt16,
                                                                         (ushort)0,
                                                                         out fieldData))
                    {
                        headerFields.AddRange(fieldData);
                    }
                }
                else if (headerUfn == UfnCreationDate)
                {
                    // the 'creation date' field
                    if (_instrumentRawDataFieldCreationService.TryCreate(UfnCreationDate,
                                                                         DataExchangeDataType.Date,
                                                                         _dateTimeInformationService.Now,
                                                                         out fieldData))
                    {
                        headerFields.AddRange(fieldData);
                    }
                }
                else if (_instrumentRawDataFieldCreationService.TryCreate(flashDataRecord, eft, out fieldData) &&
                         fieldData.Length > 0)
                {
                    headerFields.AddRange(fieldData);
                }
            }

            var headerFieldsLength = (ushort)headerFields.Count;

            const int maxAllowedBlockLength = int.MaxValue; // This should always be enough ;-)
            // The 18 counts the fixed part of the three leading fields (sync, record identifier,
            // data block length), six bytes each when the field service emits ufn, type and length
            // words plus a two-byte value. The cast to ushort wraps silently above 65535, so the
            // sum is always within range of the check below.
            var dataBlockLength = (ushort)(18 + headerFieldsLength + rawDataFieldsLength);

            if (dataBlockLength > maxAllowedBlockLength)
            {
                Logger.Error($"Block contains {dataBlockLength} bytes but exceeds allowed block length of {maxAllowedBlockLength}");
                rawData = new byte[0];
                return false;
            }


            byte[] syncField;
            byte[] dataBlockField;
            // Sync and data block length are built only after the length is known, because the
            // length field carries the total.
            if (!_instrumentRawDataFieldCreationService.TryCreate(UfnSync,
                                                                  DataExchangeDataType.UInt16,
                                                                  Sync,
                                                                  out syncField) ||
                !_instrumentRawDataFieldCreationService.TryCreate(UfnDataBlockLength,
                                                                  DataExchangeDataType.UInt16,
                                                                  dataBlockLength,
                                                                  out dataBlockField))
            {
                return false;
            }

            // the 'record identifier' field
            var rawDataRecord = new byte[0];
            // by using FirstOrDefault() we retrieve 0 if there's no identifier defined at this place.
            ushort? recordIdentifier = entityInformation.RecordIdentifiers.FirstOrDefault();
            // With several possible identifiers, the record's TestTypeCode value picks the one to
            // use; if that property is missing or its text does not parse as a ushort, the first
            // identifier is kept.
            if (entityInformation.RecordIdentifiers.Count > 1)
            {
                // there's more than one identifier by default, we have to use the TestTypeCode property and
                // DataExchangeDataType.UInt16 as criterion:
                var recordIdentifierEntityFieldTypeInformation =
                    entityInformation.EntityFieldTypeInformation.FirstOrDefault(efti => string.CompareOrdinal(efti.PropertyName, nameof(QuareVel.AudiologyTestManagement.Model.TestInformationBase.TestTypeCode)) == 0);
                var value = recordIdentifierEntityFieldTypeInformation?.PropertyInfo.GetValue(flashDataRecord);
                ushort realValue;
                // Going through the string form accepts any value type whose text is a number from
                // 0 to 65535, for example an enum stored as 42 or a string "42".
                if (value != null && ushort.TryParse($"{value}", out realValue))
                {
                    recordIdentifier = realValue;
                }
            }

            // The record identifier is written second in the package, between sync and data block
            // length, as the layout above shows.
            if (!_instrumentRawDataFieldCreationService.TryCreate(UfnRecordIdentifier,
                                                                  DataExchangeDataType.UInt16,
                                                                  recordIdentifier.Value,
                                                                  out rawDataRecord))
            {
                return false;
            }

            // finally build up the whole raw data from all retrieved parts:
            var rawDataToConvert = new byte[dataBlockLength];
            var index = 0;
            // Order of copies defines the wire layout: sync, record identifier, data block length,
            // header fields, then data fields.
            Array.Copy(syncField, 0, rawDataToConvert, index, syncField.Length);
            index += syncField.Length;
            Array.Copy(rawDataRecord, 0, rawDataToConvert, index, rawDataRecord.Length);
            index += rawDataRecord.Length;
            Array.Copy(dataBlockField, 0, rawDataToConvert, index, dataBlockField.Length);
            // The offset advances by the sync field's length, not the data block field's; both are
            // UInt16 fields built the same way, so the two lengths normally match and the header
            // lands right after the length field.
            index += syncField.Length;
            Array.Copy(headerFields.ToArray(), 0, rawDataToConvert, index, headerFieldsLength);
            index += headerFieldsLength;
            Array.Copy(rawDataFields.ToArray(), 0, rawDataToConvert, index, rawDataFieldsLength);

            rawData = rawDataToConvert;
            return true;
        }
    }
}
