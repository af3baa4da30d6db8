using System;

namespace QuareVel.Crc.Contracts;

/// <summary>
/// Computes 8-bit CRC checksums.
/// </summary>
public interface IComputeCrc8CheckSumService
{
    /// <summary>
    /// Returns the checksum of <paramref name="length"/> bytes of <paramref name="data"/> from <paramref name="startIndex"/> on.
    /// </summary>
    byte GetChecksum(byte[] data, int startIndex, int length);

    byte GetChecksum(Span<byte> data);
}
