/*
 * Parses a flat byte buffer of flash memory into records of typed fields. TryLoad walks the buffer
 * as a series of 4-byte headers, each a 2-byte field number and a 2-byte payload size decoded by
 * the flash-to-PC converter and followed by its payload, and passes every header-plus-payload
 * block to the field factory. A field number of 0x6000 closes the record being built and opens a
 * new one, and certain field numbers also fill record properties. Each finished record goes
 * through AppendRecordToFlash, which drops empty records and validates records that carry an
 * obsoletion field before deciding whether to keep them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using QuareVel.JALROVEX.Kernel.Contracts.Model;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataFields;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Logger.Contracts;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal
{
    internal class FlashDataLoadService : ILoadFlashDataService
    {
        #region Fields

        private readonly ILogger _logger;
        private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;
        private readonly ICreateFlashDataService _flashCreationService;
        private readonly ICreateFlashDataRecordService _flashDataRecordCreationService;
        private readonly ICreateFlashDataFieldService _flashDataFieldCreationService;
        private readonly IValidateFlashDataRecordService _flashDataRecordValidationService;
        private readonly IEnumerableExtensionsService _enumerableService;
        private readonly IProvideHexDumpService _hexDumpService;

        #endregion

        #region Constants

        /// <summary>
        /// Upper bound in bytes for one field payload; a header declaring more stops parsing with a
        /// false result even when the buffer would hold the bytes.
        /// </summary>
        private const int MaximumRawDataElementSize = 16384;

        #endregion

        #region Constructors

        /// <summary>
        /// Every dependency is required and a null argument throws ArgumentNullException; the
        /// logger is only created after all checks pass.
        /// </summary>
        public FlashDataLoadService(
            ILogFactoryService logFactoryService,
            IConvertFlashToPcDataValueService flashToPcDataValueConverterService,
            ICreateFlashDataService flashCreationService,
            ICreateFlashDataRecordService flashDataRecordCreationService,
            ICreateFlashDataFieldService flashDataFieldCreationService,
            IValidateFlashDataRecordService flashDataRecordValidationService,
            IEnumerableExtensionsService enumerableService,
            IProvideHexDumpService hexDumpService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _flashToPcDataValueConverterService = flashToPcDataValueConverterService ?? throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
            _flashCreationService = flashCreationService ?? throw new ArgumentNullException(nameof(flashCreationService));
            _flashDataRecordCreationService = flashDataRecordCreationService ?? throw new ArgumentNullException(nameof(flashDataRecordCreationService));
            _flashDataFieldCreationService = flashDataFieldCreationService ?? throw new ArgumentNullException(nameof(flashDataFieldCreationService));
            _flashDataRecordValidationService = flashDataRecordValidationService ?? throw new ArgumentNullException(nameof(flashDataRecordValidationService));
            _enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));
            _hexDumpService = hexDumpService ?? throw new ArgumentNullException(nameof(hexDumpService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns false on malformed input: an undecodable field number or size, a field running
        /// past the buffer or over MaximumRawDataElementSize, or non-filler bytes after the end
        /// marker. Otherwise it returns true. flashData is assigned before any of these checks, so
        /// on false it still holds the records appended so far but not the one in progress. Thrown
        /// exceptions are logged and rethrown rather than turned into false.
        /// </summary>
        public bool TryLoad(byte[] rawData, bool includeObsoleteData, out IFlashData flashData)
        {
            try
            {
                flashData = _flashCreationService.Create(rawData);

                long lengthOfReadData = rawData.Length;

                // An empty buffer yields an empty flash object and counts as a successful load.
                if (lengthOfReadData == 0)
                {
                    return true;
                }

                var readDataStream = new MemoryStream(rawData);

                using (BinaryReader reader = new BinaryReader(readDataStream))
                {
                    // The first record starts empty; if the data opens with a 0x6000 field,
                    // AppendRecordToFlash discards this empty record when the new one is opened.
                    IFlashDataRecord flashDataRecord = _flashDataRecordCreationService.Create();
                    ushort fieldSequenceNumberInRecord = 0;

                    long currentPositionInReadData = 0;

                    // A header is read only while more than 4 bytes remain. Example with a 10-byte
                    // buffer: at position 0 the header is read because 0 + 4 < 10, and a size of 6
                    // moves the position to 10, which ends the loop.
                    while (currentPositionInReadData + 4 < lengthOfReadData)
                    {
                        // processedRawData keeps the header and later receives the payload, so the
                        // field factory gets the whole block starting with the 4-byte header.
                        List<byte> processedRawData = new List<byte>(reader.ReadBytes(4));
                        currentPositionInReadData += 4;

                        ushort unifiedFieldNumber;
                        ushort fieldSize;
                        byte[] rawDataPayload = new byte[0];

                        byte[] unifiedFieldNumberAsBytes = _enumerableService.ToArray(processedRawData, 0, 2);

                        try
                        {
                            unifiedFieldNumber = _flashToPcDataValueConverterService.ToUInt16(unifiedFieldNumberAsBytes, 0);
                        }
                        catch (DataConverterException exception)
                        {
                            string hexDump = _hexDumpService.GetHexDump(unifiedFieldNumberAsBytes, null);
                            _logger.Info(exception, $"Invalid UFN field. Stopped reading at position {currentPositionInReadData} of {lengthOfReadData} while processing field data 0x{hexDump}.");
                            return false;
                        }

                        // 0xFFFF marks the end of the data and is checked before the size bytes
                        // are decoded, so the marker's size is never used. The rest of the buffer
                        // must be only 0xFF or 0x00 filler for the load to succeed.
                        if (unifiedFieldNumber == 0xFFFF)
                        {
                            long unprocessedRawDataLength = lengthOfReadData - currentPositionInReadData;

                            // Nothing left after the marker header, or more than an int can index,
                            // ends the loop as a normal finish.
                            if (unprocessedRawDataLength <= 0 || unprocessedRawDataLength > int.MaxValue)
                            {
                                break;
                            }

                            byte[] unprocessedRawData = _enumerableService.ToArray(rawData, (int)currentPositionInReadData, (int)unprocessedRawDataLength);

                            bool containsOnlyAllowedBytes = true;
                            long erroredBytePosition = currentPositionInReadData;

                            // erroredBytePosition advances past each filler byte, so at the first
                            // other byte it holds that byte's absolute offset. Example: marker
                            // header ending at 8 followed by FF 00 12 gives 10.
                            foreach (byte currentByte in unprocessedRawData)
                            {
                                if (currentByte == 0xFF || currentByte == 0x00)
                                {
                                    erroredBytePosition++;
                                    continue;
                                }

                                containsOnlyAllowedBytes = false;
                                break;
                            }

                            // A filler-only tail leaves the loop, so the current record is still
                            // appended afterwards.
                            if (containsOnlyAllowedBytes)
                            {
                                break;
                            }

                            _logger.Error($"Flash contains data after end-of-flash marker 0x{currentPositionInReadData} at postion {currentPositionInReadData}. Unexcpected data at postiion {erroredBytePosition}");
                            return false;
                        }

                        byte[] fieldSizeAsBytes = _enumerableService.ToArray(processedRawData, 2, 2);

                        try
                        {
                            fieldSize = _flashToPcDataValueConverterService.ToUInt16(fieldSizeAsBytes, 0);
                        }
                        catch (DataConverterException exception)
                        {
                            string hexDump = _hexDumpService.GetHexDump(fieldSizeAsBytes, null);
                            _logger.Info(exception, $"Invalid field size. Stopped reading at position {currentPositionInReadData} of {lengthOfReadData} while processing token {unifiedFieldNumber} having field size 0x{hexDump}.");
                            return false;
                        }

                        // Both limits are checked before the payload is read. Example: at position
                        // 4 in a 10-byte buffer a size of 6 passes (4 + 6 <= 10), while 7 fails
                        // and the load returns false.
                        bool isSpaceLeftInCurrentBlock = currentPositionInReadData + fieldSize <= lengthOfReadData;
                        bool isFieldSizeLessOrEqualMaximumLength = fieldSize <= MaximumRawDataElementSize;

                        if (!isSpaceLeftInCurrentBlock || !isFieldSizeLessOrEqualMaximumLength)
                        {
                            string rawDataDump = $"UFN: {_hexDumpService.GetHexDump(unifiedFieldNumberAsBytes, "0x")} / Size: {_hexDumpService.GetHexDump(fieldSizeAsBytes, "0x")}";
                            _logger.Info($"Invalid flash data. Stopped reading at position {currentPositionInReadData} of {lengthOfReadData} while processing token {unifiedFieldNumber} containing {fieldSize} bytes. {rawDataDump}");
                            return false;
                        }

                        // A zero size reads nothing and leaves rawDataPayload empty, which is why
                        // every property assignment below requires fieldSize > 0.
                        if (fieldSize != 0)
                        {
                            rawDataPayload = reader.ReadBytes(fieldSize);
                            processedRawData.AddRange(rawDataPayload);
                            currentPositionInReadData += fieldSize;
                        }

                        // A block the factory rejects is left out of the record but still uses up
                        // a sequence number, so later fields keep their positions.
                        if (!_flashDataFieldCreationService.TryCreateFromInstrumentRawData(unifiedFieldNumber, fieldSequenceNumberInRecord, _enumerableService.ToArray(processedRawData), out IFlashDataField flashDataField))
                        {
                            fieldSequenceNumberInRecord++;
                            continue;
                        }

                        // The record built so far is handed to AppendRecordToFlash; this 0x6000
                        // field then becomes the first field of the new record, and the counter
                        // continues at 1.
                        if (unifiedFieldNumber == 0x6000)
                        {
                            AppendRecordToFlash(includeObsoleteData, flashData, flashDataRecord);
                            flashDataRecord = _flashDataRecordCreationService.Create();
                            fieldSequenceNumberInRecord = 0;
                        }

                        // These blocks copy selected fields into record properties, reading 2-byte
                        // values with ToUInt16 and identifiers with ToGuid from the payload start.
                        // Each tests a different field number, so at most one applies per field,
                        // and a repeated field number overwrites the earlier value; the field
                        // itself is still added below.
                        if (unifiedFieldNumber == 0x6000 && fieldSize > 0)
                        {
                            ushort value = _flashToPcDataValueConverterService.ToUInt16(rawDataPayload, 0);
                            flashDataRecord.Sync = value;
                        }

                        if (unifiedFieldNumber == 0x6001 && fieldSize > 0)
                        {
                            ushort value = _flashToPcDataValueConverterService.ToUInt16(rawDataPayload, 0);
                            flashDataRecord.RecordIdentifier = value;
                        }

                        if (unifiedFieldNumber == 0x6002 && fieldSize > 0)
                        {
                            ushort value = _flashToPcDataValueConverterService.ToUInt16(rawDataPayload, 0);
                            flashDataRecord.RecordSize = value;
                        }

                        if (unifiedFieldNumber == 0x6005 && fieldSize > 0)
                        {
                            Guid value = _flashToPcDataValueConverterService.ToGuid(rawDataPayload, 0);
                            flashDataRecord.PrimaryRecordId = value;
                        }

                        if (unifiedFieldNumber == 0x6006 && fieldSize > 0)
                        {
                            Guid value = _flashToPcDataValueConverterService.ToGuid(rawDataPayload, 0);
                            flashDataRecord.ReferenceId = value;
                        }

                        if (unifiedFieldNumber == 0x6007 && fieldSize > 0)
                        {
                            Guid value = _flashToPcDataValueConverterService.ToGuid(rawDataPayload, 0);
                            flashDataRecord.UserId = value;
                        }

                        if (unifiedFieldNumber == 0x6008 && fieldSize > 0)
                        {
                            ushort value = _flashToPcDataValueConverterService.ToUInt16(rawDataPayload, 0);
                            flashDataRecord.FirmwareVersion = value;
                        }

                        if (unifiedFieldNumber == 0x6003 && fieldSize > 0)
                        {
                            ushort value = _flashToPcDataValueConverterService.ToUInt16(rawDataPayload, 0);
                            flashDataRecord.ObsoletionState = value;
                        }

                        flashDataRecord.AddField(flashDataField);
                        fieldSequenceNumberInRecord++;
                    }

                    // The record open when the loop ends, also after an end marker, is appended
                    // here.
                    AppendRecordToFlash(includeObsoleteData, flashData, flashDataRecord);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while parsing raw data");
                throw;
            }

            return true;
        }

        /// <summary>
        /// Records without fields are dropped, and records without an obsoletion field (0x6003) are
        /// added unvalidated.
        /// </summary>
        private void AppendRecordToFlash(bool readObsoleteData, IFlashData flashData, IFlashDataRecord flashDataRecord)
        {
            bool isMinimumOneFieldAvailable = flashDataRecord.GetAll()?.Any() ?? false;
            if (!isMinimumOneFieldAvailable)
            {
                return;
            }

            bool containsObsoletionState = (flashDataRecord.Get(0x6003)?.Count() ?? 0) > 0;
            if (!containsObsoletionState)
            {
                flashData.Add(flashDataRecord);
                return;
            }

            FlashDataRecordValidationResult flashDataRecordValidity = _flashDataRecordValidationService.Validate(flashDataRecord);

            // Each flag is true when the validation result has that mismatch bit set; together
            // they only produce an error log, and the record is still added.
            bool isRecordSizeValid = (flashDataRecordValidity & FlashDataRecordValidationResult.RecordSizeMismatch) == FlashDataRecordValidationResult.RecordSizeMismatch;
            bool isSyncValueValid = (flashDataRecordValidity & FlashDataRecordValidationResult.InvalidRecordSyncValue) == FlashDataRecordValidationResult.InvalidRecordSyncValue;
            bool doFieldSizesMatch = (flashDataRecordValidity & FlashDataRecordValidationResult.FlashRecordHasFieldSizeMismatches) == FlashDataRecordValidationResult.FlashRecordHasFieldSizeMismatches;
            if (isRecordSizeValid || isSyncValueValid || doFieldSizesMatch)
            {
                _logger.Error($"Flash data mismatch: Record Size Mismatch=\"{isRecordSizeValid}\"; Sync Value Mismatch=\"{isSyncValueValid}\"; Field Size Mismatch: \"{doFieldSizesMatch}\"");
            }

            // The record is dropped only when the invalid-record bit is set and obsolete data was
            // not requested; with readObsoleteData true it is always kept.
            bool isObseletionFlagInvalid = (flashDataRecordValidity & FlashDataRecordValidationResult.FlashMarkRecordIsInvalid) == FlashDataRecordValidationResult.FlashMarkRecordIsInvalid;
            if (!readObsoleteData && isObseletionFlagInvalid)
            {
                return;
            }

            flashData.Add(flashDataRecord);
        }

        #endregion
    }
}
