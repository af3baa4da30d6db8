namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Model
{
    /// <summary>
    /// Interface for all flash data fields.
    /// </summary>
    internal interface IFlashDataField
    {
        /// <summary>
        /// Several fields may share a unique field number, for example array entries.
        /// </summary>
        ushort UniqueFieldNumber { get; set; }
        byte[] RawData { get; set; }
        /// <summary>
        /// Describes the field position in the context of its <see cref="IFlashDataRecord"/>.
        /// </summary>
        ulong SequenceNumber { get; set; }
    }
}
