/*
 * One field of a flash record: its field number, raw bytes and sequence number.
 */
namespace QuareVel.JALROVEX.Model.Contracts.FlashData
{
    public interface IFlashDataField
    {
        ushort UniqueFieldNumber { get; set; }
        byte[] RawData { get; set; }
        ulong SequenceNumber { get; set; }
    }
}
