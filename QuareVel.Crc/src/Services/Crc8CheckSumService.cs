/*
 * Computes an 8-bit CRC, starting from zero, over an array range or a span through a lookup table
 * built on first use.
 */
using QuareVel.Crc.Contracts;

namespace QuareVel.Crc.Services;

internal class Crc8CheckSumService : IComputeCrc8CheckSumService
{
	private readonly Lazy<byte[]> _lazyCrcTable;

	public Crc8CheckSumService()
	{
		_lazyCrcTable = new Lazy<byte[]>(InitializeCrcTable);
	}

	public byte GetChecksum(byte[] data, int startIndex, int length)
	{
		if (data.Length < startIndex + length)
		{
			throw new ArgumentOutOfRangeException();
		}
			
		byte crc = 0;

		for (int i = startIndex; i < startIndex + length; i++)
		{
			// Both operands are bytes, so the index stays within 0–255.
			crc = _lazyCrcTable.Value[crc ^ data[i]];
		}

		return crc;
	}

	public byte GetChecksum(Span<byte> data)
	{
		byte crc = 0;

		foreach (var b in data)
		{
			crc = _lazyCrcTable.Value[crc ^ b];
		}

		return crc;
	}

	private byte[] InitializeCrcTable()
	{
		const byte polynomial = 0b00110001;
		var table = new byte[256];

		for (int i = 0; i < table.Length; i++)
		{
			int temp = i;

			for (int j = 0; j < 8; j++)
			{
				// Bits are processed most significant first; a set top bit means the polynomial is
				// XORed in after shifting.
				if ((temp & 0b10000000) != 0)
				{
					temp = (temp << 1) ^ polynomial;
				}
				else
				{
					temp <<= 1;
				}
			}

			// The cast drops bits shifted above bit 7.
			table[i] = (byte)temp;
		}

		return table;
	}
}
