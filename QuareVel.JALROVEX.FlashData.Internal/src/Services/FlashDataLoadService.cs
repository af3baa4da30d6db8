/*
 * Parses a flash image into flash data made of records. A BinaryReader walks the bytes as fields,
 * each a four-byte header holding a ushort token and a ushort payload size, followed by that many
 * payload bytes. Every field is built by the field creator and added to the current record, and
 * known tokens also fill record properties. A Sync field closes the current record and starts a
 * new one, and an EndOfFlash token ends parsing once the remaining bytes are checked. Closed
 * records pass through AppendRecordToFlash, which filters invalid obsoleted records. Progress and
 * errors go to the event log and the class logger.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Services
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;

  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataFields;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords;
  using QuareVel.JALROVEX.FlashData.Internal.Model;
  using QuareVel.EventLogManagement.Contracts.Services;
  using QuareVel.EventLogManagement.Model;
  using QuareVel.Extensions;
  using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
  using QuareVel.JALROVEX.Kernel.Contracts.Model;
  using QuareVel.Infrastructure.Annotations;
  using QuareVel.Infrastructure.Logging.Contracts.Services;
  using QuareVel.Infrastructure.Logging.Model;
  using QuareVel.Infrastructure.Logging.Services;
  using QuareVel.InstrumentManagement.Model;

  internal class FlashDataLoadService : ILoadFlashDataService
  {
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

    private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;

    private readonly ICreateFlashDataService _flashCreationService;

    private readonly ICreateFlashDataRecordService _flashDataRecordCreationService;

    private readonly ICreateFlashDataFieldService _flashDataFieldCreationService;
    
    private readonly IValidateFlashDataRecordService _flashDataRecordValidationService;

    private readonly IProvideEventLogService _eventLogService;

    /// <summary>
    /// Upper bound on a field payload in bytes. The size prefix could hold up to 65535, so larger
    /// declared sizes are rejected as invalid data.
    /// </summary>
    private const int MaximumRawDataElementSize = 8192;

    public FlashDataLoadService(
      [NotNull]IConvertFlashToPcDataValueService flashToPcDataValueConverterService,
      [NotNull]ICreateFlashDataService flashCreationService,
      [NotNull]ICreateFlashDataRecordService flashDataRecordCreationService,
      [NotNull]ICreateFlashDataFieldService flashDataFieldCreationService,
      [NotNull]IValidateFlashDataRecordService flashDataRecordValidationService,
      [NotNull]IProvideEventLogService eventLogService)
    {                                        
      if (flashToPcDataValueConverterService == null)
      {
        throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
      }

      if (flashCreationService == null)
      {
        throw new ArgumentNullException(nameof(flashCreationService));
      }

      if (flashDataRecordCreationService == null)
      {
        throw new ArgumentNullException(nameof(flashDataRecordCreationService));
      }

      if (flashDataFieldCreationService == null)
      {
        throw new ArgumentNullException(nameof(flashDataFieldCreationService));
      }

      if (flashDataRecordValidationService == null)
      {
        throw new ArgumentNullException(nameof(flashDataRecordValidationService));
      }

      if (eventLogService == null)
      {
        throw new ArgumentNullException(nameof(eventLogService));
      }

      this._flashToPcDataValueConverterService = flashToPcDataValueConverterService;
      this._flashCreationService = flashCreationService;
      this._flashDataRecordCreationService = flashDataRecordCreationService;
      this._flashDataFieldCreationService = flashDataFieldCreationService;
      this._flashDataRecordValidationService = flashDataRecordValidationService;
      this._eventLogService = eventLogService;
    }

    /// <summary>
    /// Returns false for undecodable headers, oversized or overrunning fields, and non-padding data
    /// after the end marker. In those cases flashData is already assigned and holds whatever
    /// records were appended so far. Other exceptions are logged and rethrown.
    /// </summary>
    public bool TryLoad(byte[] rawData, bool includeObsoleteData, out IFlashData flashData)
    {
      try
      {
        this._eventLogService.AddInformation(PredefinedEventLogMessageType.FlashDataImportStart, new[] { $"Size: {rawData?.Length ?? 0}" });

        // The flash data is created from the raw bytes before parsing, and the parsed records are
        // then added to it.
        flashData = this._flashCreationService.Create(rawData);
        long rawDataLength = rawData?.Length ?? 0;
        // Empty Raw Data
        if ((rawData == null) || (rawDataLength == 0))
        {
          // Null or empty input counts as success, with an empty flash-data object.
          this._eventLogService.AddInformation(PredefinedEventLogMessageType.FlashDataImportFinished);
          return true; // Nothing to parse
        }

        var ms = new MemoryStream(rawData);
        using (var br = new BinaryReader(ms))
        {
          IFlashDataRecord flashRecord = this._flashDataRecordCreationService.Create();
          // Counts fields within the current record, including ones that failed to build; it
          // restarts at 0 on each Sync field.
          ushort expectedSequenceNumber = 0;
          // Tracks the byte offset reached; after each header it points at the payload start.
          long position = 0;
          // At least one byte must follow a header start for another iteration. With 12 bytes and
          // position 8, the test 12 < 12 fails, so a final four-byte header that ends exactly at
          // the array end is not read.
          while ((position + 4) < rawDataLength)
          {
            // Read the next 4 bytes            
            var rawDataFieldTokenAndSize = new List<byte>(br.ReadBytes(4));
            position += 4;

            ushort fieldToken;
            ushort fieldSize;
            byte[] fieldData = new byte[0];

            // Bytes 0-1 of the header are the token and bytes 2-3 are the size; both are decoded
            // by the flash-to-PC converter.
            var fieldTokenBytes = rawDataFieldTokenAndSize.ToByteArray(0, 2);
            var fieldSizeBytes = rawDataFieldTokenAndSize.ToByteArray(2, 2);

            try
            {
              fieldToken = this._flashToPcDataValueConverterService.ToUInt16(fieldTokenBytes, 0);
            }
            catch (DataConverterException ex)
            {
              string hexEncodedValue = fieldTokenBytes.ToHex();
              Logger.Info(ex, $"Invalid UFN field. Stopped reading at position {position} of {rawDataLength} while processing field data 0x{hexEncodedValue}.");
              this._eventLogService.AddError(PredefinedEventLogMessageType.FlashDataImportDataConverionError, new[] { $"UFN: 0x{fieldTokenBytes.ToHex()}", $"Position: {position} / {rawDataLength}" }, ex);
              // An undecodable token stops parsing with false, and the current record is not
              // appended.
              return false;
            }

            // The end marker is checked before the size is decoded, so its size bytes are never
            // interpreted.
            if (fieldToken == (ushort)UniqueFieldNumbers.EndOfFlash) // End Of Data
            {
              // Verify there is no domain data behind the flash data end marker
              var numberOfBytesRemaining = rawDataLength - position;
              // Everything after the marker's header counts as remaining data, including any bytes
              // its size field might describe. The int.MaxValue bound keeps the cast for ReadBytes
              // in range.
              if ((numberOfBytesRemaining <= 0) || (numberOfBytesRemaining > int.MaxValue))
              {
                break;
              }

              var dataRemaining = br.ReadBytes((int)numberOfBytesRemaining);
              bool allBytesAreZeroOrAllOnes = true;
              long validationPosition = position;
              // Every remaining byte must be 0x00 or 0xFF. With 20 bytes and the marker header at
              // offsets 12-15, bytes 16-19 are checked; a 0x42 at offset 18 stops the scan with
              // validationPosition at 18.
              foreach (var value in dataRemaining)
              {
                if ((value == byte.MaxValue) || (value == byte.MinValue))
                {
                  validationPosition++;
                }
                else
                {
                  allBytesAreZeroOrAllOnes = false;
                  break;
                }
              }

              // Only padding after the marker ends the loop normally, so the final record is still
              // appended below.
              if (allBytesAreZeroOrAllOnes)
              {
                break;
              }

              // This path logs to the class logger only and writes no event-log entry before
              // returning false.
              Logger.Error($"Flash contains data after end-of-flash marker 0x{position} at postion {position}. Unexcpected data at postiion {validationPosition}");
              return false;
            }

            try
            {
              fieldSize = this._flashToPcDataValueConverterService.ToUInt16(fieldSizeBytes, 0);              
            }
            catch (DataConverterException ex)
            {
              string hexEncodedValue = fieldSizeBytes.ToHex();
              Logger.Info(ex, $"Invalid field size. Stopped reading at position {position} of {rawDataLength} while processing token {fieldToken} having field size 0x{hexEncodedValue}.");
              this._eventLogService.AddError(PredefinedEventLogMessageType.FlashDataImportDataConverionError, new[] { $"UFN: 0x{fieldTokenBytes.ToHex()}", $"Size: 0x{fieldSizeBytes.ToHex()}", $"Position: {position} / {rawDataLength}" }, ex);
              return false;
            }

            // The payload must end inside the array and stay within the maximum. At position 16
            // with 20 bytes, a size of 8 reaches offset 24 and is rejected.
            var dataFit = (position + fieldSize) <= rawDataLength;
            var dataSmallerThanMaximum = fieldSize <= MaximumRawDataElementSize;
            if (!dataFit || !dataSmallerThanMaximum)
            {
              Logger.Info($"Invalid flash data. Stopped reading at position {position} of {rawDataLength} while processing token {fieldToken} containing {fieldSize} bytes.");
              this._eventLogService.AddError(PredefinedEventLogMessageType.FlashDataImportNotEnoughRawData, new[] { $"UFN: 0x{fieldTokenBytes.ToHex()}", $"Size: 0x{fieldSizeBytes.ToHex()}", $"Position: {position} / {rawDataLength}" });
              return false;
            }

            // Read the field data            
            if (fieldSize != 0)
            {
              // The payload is appended to the header bytes, so the field creator receives the
              // full field image of 4 + size bytes. A zero size leaves fieldData empty and
              // position unchanged.
              fieldData = br.ReadBytes(fieldSize);
              rawDataFieldTokenAndSize.AddRange(fieldData);
              position += fieldSize;
            }
                        
            // A field that cannot be built is logged and skipped, but the sequence number still
            // advances, so later fields of the record keep their positions. A failed Sync field
            // therefore does not close the record.
            if (!this._flashDataFieldCreationService.TryCreateFromInstrumentRawData(fieldToken, expectedSequenceNumber, rawDataFieldTokenAndSize.ToByteArray(), out var flashDataField))
            {
              this._eventLogService.AddError(PredefinedEventLogMessageType.FlashDataImportFieldCreationError, new[] { $"UFN: 0x{fieldToken:X}", $"Sequence-No. {expectedSequenceNumber}", $"Data: 0x{rawDataFieldTokenAndSize.ToHex()}" });
              expectedSequenceNumber++;
              continue;
            }
            
            // A Sync field closes the current record and opens a new one; the closed record is
            // appended only if it holds fields. The Sync field itself becomes the new record's
            // first field, and the increment at the end of this iteration gives the next field
            // sequence number 1.
            if (fieldToken == (ushort)UniqueFieldNumbers.Sync)
            {
              this.AppendRecordToFlash(includeObsoleteData, flashData, flashRecord);

              flashRecord = this._flashDataRecordCreationService.Create();
              expectedSequenceNumber = 0;
            }

            // Sync
            if ((fieldToken == (ushort)UniqueFieldNumbers.Sync) && (fieldSize > 0))
            {
              // Header properties are set only from non-empty payloads. These conversions are not
              // wrapped like the token and size reads, so a DataConverterException here reaches
              // the outer catch and is rethrown.
              ushort fieldValue = this._flashToPcDataValueConverterService.ToUInt16(fieldData, 0);
              flashRecord.Sync = fieldValue;
            }
                        
            // Record Identifier
            if ((fieldToken == (ushort)UniqueFieldNumbers.RecordIdentifier) && (fieldSize > 0))
            {
              ushort fieldValue = this._flashToPcDataValueConverterService.ToUInt16(fieldData, 0);
              flashRecord.RecordIdentifier = fieldValue;
            }

            // Record Size
            if ((fieldToken == (ushort)UniqueFieldNumbers.DataBlockLength) && (fieldSize > 0))
            {
              ushort fieldValue = this._flashToPcDataValueConverterService.ToUInt16(fieldData, 0);
              flashRecord.RecordSize = fieldValue;
            }

            // Primary Id
            if ((fieldToken == (ushort)UniqueFieldNumbers.PrimaryRecordId) && (fieldSize > 0))
            {
              // Id tokens are decoded as Guids from payload offset 0; the other header tokens are
              // decoded as ushort values.
              Guid fieldValue = this._flashToPcDataValueConverterService.ToGuid(fieldData, 0);
              flashRecord.PrimaryRecordId = fieldValue;
            }

            // Reference Id
            if ((fieldToken == (ushort)UniqueFieldNumbers.ReferenceId) && (fieldSize > 0))
            {
              Guid fieldValue = this._flashToPcDataValueConverterService.ToGuid(fieldData, 0);
              flashRecord.ReferenceId = fieldValue;
            }

            // User Id
            if ((fieldToken == (ushort)UniqueFieldNumbers.UserId) && (fieldSize > 0))
            {
              Guid fieldValue = this._flashToPcDataValueConverterService.ToGuid(fieldData, 0);
              flashRecord.UserId = fieldValue;
            }

            // Firmware Version
            if ((fieldToken == (ushort)UniqueFieldNumbers.FirmwareVersion) && (fieldSize > 0))
            {
              ushort fieldValue = this._flashToPcDataValueConverterService.ToUInt16(fieldData, 0);
              flashRecord.FirmwareVersion = fieldValue;
            }

            // Invalidated Status
            if ((fieldToken == (ushort)UniqueFieldNumbers.ObsolationState) && (fieldSize > 0))
            {
              ushort fieldValue = this._flashToPcDataValueConverterService.ToUInt16(fieldData, 0);
              flashRecord.ObsoletionState = fieldValue;
            }

            // Every built field is added to the record, whether or not its token also set a header
            // property.
            flashRecord.AddField(flashDataField);
            this._eventLogService.AddInformation(PredefinedEventLogMessageType.FlashDataImportFieldImported, new[] { $"UFN: 0x{fieldTokenBytes.ToHex()}", $"Size: 0x{fieldSizeBytes.ToHex()}", $"Data: 0x{fieldData.ToHex()}" });
            expectedSequenceNumber++;
          }

          // Appends the last open record, whether the loop ended at the array end or at the end
          // marker.
          this.AppendRecordToFlash(includeObsoleteData, flashData, flashRecord);

          this._eventLogService.AddInformation(PredefinedEventLogMessageType.FlashDataImportFinished);
        }
      }
      catch (Exception ex)
      {
        // Unexpected failures, including those from converters and the reader, are logged and
        // rethrown rather than turned into false.
        Logger.Error(ex, "Failure while parsing raw data");
        throw;
      }

      return true;
    }

    private void AppendRecordToFlash(bool includeObsoleteData, IFlashData flashData, IFlashDataRecord flashDataRecord)
    {
      // Records without fields, such as the initial one when the image starts with Sync, are
      // dropped.
      bool hasData = flashDataRecord.GetAll().Any();
      if (!hasData)
      {
        return;
      }

      // A record counts as obsoleted when it holds at least one obsoletion-state field, whatever
      // that field's value. Records without one are added without validation.
      var obsoletionStatuses = flashDataRecord.Get((ushort)UniqueFieldNumbers.ObsolationState);
      bool isObsoleted = obsoletionStatuses != null && obsoletionStatuses.Count() > 0;
      if (!isObsoleted)
      {
        flashData.Add(flashDataRecord);
        return;
      }

      // Validation returns flags. The three mismatch flags are only reported to the event log and
      // do not by themselves drop the record.
      var flashDataRecordValidationResult = this._flashDataRecordValidationService.Validate(flashDataRecord);
      bool hasRecordSizeMismatch = ((flashDataRecordValidationResult & FlashDataRecordValidationResult.RecordSizeMismatch) == FlashDataRecordValidationResult.RecordSizeMismatch);
      bool hasRecordSyncMismatch = ((flashDataRecordValidationResult & FlashDataRecordValidationResult.InvalidRecordSyncValue) == FlashDataRecordValidationResult.InvalidRecordSyncValue);
      bool hasFieldSizeMismatch = ((flashDataRecordValidationResult & FlashDataRecordValidationResult.FlashRecordHasFieldSizeMismatches) == FlashDataRecordValidationResult.FlashRecordHasFieldSizeMismatches);
      if (hasRecordSizeMismatch || hasRecordSyncMismatch || hasFieldSizeMismatch)
      {
        this._eventLogService.AddError(PredefinedEventLogMessageType.FlashDataImportRecordWithValidationErrors, new[] { $"Record Size Mismatch: {hasRecordSizeMismatch}", $"Sync Value Mismatch: {hasRecordSyncMismatch}", $"Field Size Mismatch: {hasFieldSizeMismatch}" });
      }

      bool invalidObsoletedRecord = ((flashDataRecordValidationResult & FlashDataRecordValidationResult.FlashMarkRecordIsInvalid) == FlashDataRecordValidationResult.FlashMarkRecordIsInvalid);
      // The record is dropped only when obsolete data is excluded and the invalid-mark flag is
      // set. With includeObsoleteData false and only RecordSizeMismatch returned, an error is
      // logged and the record is still added.
      if (includeObsoleteData || (!includeObsoleteData && !invalidObsoletedRecord) )
      {
        flashData.Add(flashDataRecord);
      }            
    }
  }
}
