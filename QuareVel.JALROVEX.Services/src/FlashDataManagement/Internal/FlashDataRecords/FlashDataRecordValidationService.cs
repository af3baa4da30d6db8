/*
 * Checks a flash data record and returns every problem it finds as combined
 * FlashDataRecordValidationResult flags, without stopping at the first one. It walks the record's
 * fields to add up their raw byte lengths and to flag any field whose data is missing or odd in
 * length. It then compares that total with RecordSize, checks the sync value, and maps the
 * obsoletion state to exactly one state flag. A size mismatch in a record at or above the firmware
 * threshold also sets HasRecordSizeMismatch on the record itself.
 */
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords;
using System;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords
{
    internal class FlashDataRecordValidationService : IValidateFlashDataRecordService
    {
        public FlashDataRecordValidationResult Validate(IFlashDataRecord flashDataRecord)
        {
            if (flashDataRecord == null)
                throw new ArgumentNullException("flashDataRecord");

            // The default value has no flags set, so each check below can only add flags with |=.
            var result = default(FlashDataRecordValidationResult);
            var fieldSize = 0;

            // A null field list counts as no fields, so the total stays 0.
            var fields = flashDataRecord.GetAll() ?? Array.Empty<IFlashDataField>();
            foreach (var field in fields)
            {
                if (field == null)
                    continue;

                // Null fields are skipped and add nothing, and null RawData adds 0. For example,
                // fields of 4 and 6 bytes give a total of 10, so a RecordSize of 12 mismatches.
                fieldSize += field.RawData?.Length ?? 0;

                // A 3-byte field sets this flag, but the loop keeps adding up the remaining
                // fields.
                if (field.RawData == null || (field.RawData.Length % 2) != 0)
                    result |= FlashDataRecordValidationResult.FlashRecordHasFieldSizeMismatches;
            }

            // Check record and field sizes
            if (fieldSize != flashDataRecord.RecordSize)
            {
                // Records below this firmware version get no size-mismatch flag, even when the
                // sizes differ.
                if (flashDataRecord.FirmwareVersion >= 7556)
                {
                    result |= FlashDataRecordValidationResult.RecordSizeMismatch;
                    flashDataRecord.HasRecordSizeMismatch = true;
                }
            }

            if (flashDataRecord.Sync != 0xC3C3)
                result |= FlashDataRecordValidationResult.InvalidRecordSyncValue;
            
            // Every branch, including the final else, adds one flag, so any state value not listed
            // here is reported as invalid.
            if (flashDataRecord.ObsoletionState == 0xFF00)
                result |= FlashDataRecordValidationResult.FlashMarkRecordIsInvalid;
            else if (flashDataRecord.ObsoletionState == 0xFFF0)
                result |= FlashDataRecordValidationResult.FlashMarkRecordIsValidAndTransferred;
            else if (flashDataRecord.ObsoletionState == 0xFFFF)
                result |= FlashDataRecordValidationResult.FlashMarkRecordIsValidAndNotTransferred;
            else if (flashDataRecord.ObsoletionState == 0x00F0)
                result |= FlashDataRecordValidationResult.FlashMarkRecordIsValidMask;
            else
                result |= FlashDataRecordValidationResult.FlashMarkRecordIsInvalid;

            return result;
        }
    }
}
