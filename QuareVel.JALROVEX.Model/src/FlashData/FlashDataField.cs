/*
 * Holds one flash data field's number, raw bytes and sequence number, and formats them as
 * hexadecimal text.
 */
using System;
using QuareVel.JALROVEX.Model.Contracts.FlashData;

namespace QuareVel.JALROVEX.Model.FlashData
{
    /// <summary>
    /// Parsed instrument flash data field.
    /// </summary>
    public class FlashDataField : IFlashDataField
    {
        public ushort UniqueFieldNumber { get; set; }

        public byte[] RawData { get; set; }

        public ulong SequenceNumber { get; set; }

        /// <summary>
        /// A null RawData prints as size 0000 with an empty byte dump instead of throwing.
        /// </summary>
        public override string ToString() =>
            $"UFN 0x{UniqueFieldNumber:X4} Size 0x{RawData?.Length ?? 0:X4} RawData: {BitConverter.ToString(RawData ?? Array.Empty<byte>())}";
    }
}
