/*
 * Checks a parsed flash data record and ORs flags for every problem it finds into one result. The
 * flags cover fields with missing or odd-length data, field sizes whose sum differs from
 * RecordSize on firmware 0x1D84 or newer, a sync word other than 0xC3C3, and the obsoletion state
 * mapped to a flash mark. A size mismatch is also written back to the record through
 * HasRecordSizeMismatch, so validation changes the record passed in.
 */
using System;

using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords;
using QuareVel.JALROVEX.FlashData.Internal.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Services.FlashDataRecords
{
    /// <summary>
    /// Service to validate <see cref="IFlashDataRecord"/> instances.
    /// </summary>
    internal class FlashDataRecordValidationService : IValidateFlashDataRecordService
    {
        /// <inheritdoc />
        public FlashDataRecordValidationResult Validate(IFlashDataRecord flashDataRecord)
        {
            if (flashDataRecord == null)
            {
                throw new ArgumentNullException(nameof(flashDataRecord));
            }

            // Default result, by default most certainly unknown.
            var returnValue = FlashDataRecordValidationResult.Unknown;

            // Check fields size
            var sizeCheck = 0;
            foreach (var field in flashDataRecord.GetAll())
            {
                if (field == null)
                {
                    continue;
                }

                sizeCheck += field.RawData?.Length ?? 0;

                // A missing or odd length sets the flag, but the loop goes on, so every later
                // field still counts toward the size sum.
                if (field.RawData == null || field.RawData.Length % 2 != 0)
                {
                    returnValue |= FlashDataRecordValidationResult.FlashRecordHasFieldSizeMismatches;
                }
            }
            // FirmwareVersion is nullable, so a record without it makes the comparison false and
            // never gets this flag; e.g. fields of 4 and 6 bytes sum to 10 and are flagged only
            // when RecordSize is not 10.
            if (sizeCheck != flashDataRecord.RecordSize && flashDataRecord.FirmwareVersion >= 0x1D84)
            {
                returnValue |= FlashDataRecordValidationResult.RecordSizeMismatch;
                flashDataRecord.HasRecordSizeMismatch = true;
            }

            // Check sync value
            if (flashDataRecord.Sync != 0xC3C3)
            {
                returnValue |= FlashDataRecordValidationResult.InvalidRecordSyncValue;
            }

            // Check flag for broken state
            switch (flashDataRecord.ObsoletionState)
            {
                case 0xFF00:
                    returnValue |= FlashDataRecordValidationResult.FlashMarkRecordIsInvalid;
                    break;

                case 0xFFF0:
                    returnValue |= FlashDataRecordValidationResult.FlashMarkRecordIsValidAndTransferred;
                    break;

                case 0xffff:
                    returnValue |= FlashDataRecordValidationResult.FlashMarkRecordIsValidAndNotTransferred;
                    break;

                case 0x00F0:
                    returnValue |= FlashDataRecordValidationResult.FlashMarkRecordIsValidMask;
                    break;

                // Any state not listed above, such as 0x0000 or 0x0F00, is flagged invalid, the
                // same as 0xFF00.
                default:
                    returnValue |= FlashDataRecordValidationResult.FlashMarkRecordIsInvalid;
                    break;
            }

            return returnValue;
        }
    }
}
