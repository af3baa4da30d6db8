using System;
using System.Diagnostics;

using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.Extensions;

namespace QuareVel.JALROVEX.FlashData.Internal.Model
{
    /// <summary>
    /// Parsed instrument flash data field
    /// </summary>
    internal class FlashDataField : IFlashDataField
    {
        /// <summary>
        /// Unique field number
        /// </summary>
        [DebuggerDisplay("{UniqueFieldNumber}")]
        public ushort UniqueFieldNumber { get; set; }

        /// <summary>
        /// Raw data
        /// </summary>
        public byte[] RawData { get; set; }

        /// <summary>
        /// Sequence number
        /// </summary>
        public ulong SequenceNumber { get; set; }

        /// <summary>
        /// Returns a string representation of the field
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // RawData must not be null here, otherwise reading its Length throws.
            return String.Format("UFN 0x{0:X4} Size 0x{1:X4} RawData: {2}", UniqueFieldNumber, RawData.Length, RawData.ToHex());
        }
    }
}
