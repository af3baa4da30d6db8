using System;

namespace QuareVel.JALROVEX.FlashData.Internal.Model
{
    /// <summary>
    /// Defines result combinations which are used to describe the state of a <see cref="IFlashDataRecord"/> state.
    /// </summary>
    [Flags]
    internal enum FlashDataRecordValidationResult : ushort
    {
        /// <summary>
        /// Zero means no flag is set, not success.
        /// </summary>
        Unknown                             = 0b0000_0000_0000_0000,
        RecordSizeMismatch                  = 0b0000_0000_0000_0001,
        InvalidRecordSyncValue              = 0b0000_0000_0000_0010,
        /// <summary>
        /// Bits from 0x04 up describe the flash mark state; lower bits are structural errors.
        /// </summary>
        FlashMarkRecordIsValidMask          = 0b0000_0000_0000_0100,
        FlashMarkRecordIsInvalid            = 0b0000_0000_0000_1000,
        FlashMarkRecordIsValidAndTransferred= 0b0000_0000_0001_0000,
        FlashMarkRecordIsValidAndNotTransferred = 0b0000_0000_0010_0000,

        /// <summary>
        /// Set when fields inside the record disagree with their declared sizes.
        /// </summary>
        FlashRecordHasFieldSizeMismatches =     0b0000_0000_0100_0000,
    }
}
