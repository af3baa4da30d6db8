using System;

namespace QuareVel.Crc.Contracts;

/// <summary>
/// Computes 16-bit CRC checksums.
/// </summary>
public interface IComputeCrc16ChecksumService
{
    ushort GetChecksum(ArraySegment<byte> data);
}
