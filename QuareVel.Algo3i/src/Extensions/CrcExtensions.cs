namespace QuareVel.Algo3i.Extensions;

/// <summary>
/// Checks the CRC-16 that closes each device record (polynomial 0x1021, processed most significant
/// bit first from 0, no final XOR: the same CRC-16 the program's CRC service computes).
/// </summary>
internal static class CrcExtensions
{
    public static bool CheckCrc(this byte[] data, int length, ushort expectedCrc)
    {
        ushort crc = 0;
        for (int i = 0; i < length; i++)
        {
            crc ^= (ushort)(data[i] << 8);
            for (int bit = 0; bit < 8; bit++)
            {
                crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
        }

        return crc == expectedCrc;
    }
}
