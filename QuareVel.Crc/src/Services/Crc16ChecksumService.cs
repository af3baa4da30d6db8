using QuareVel.Crc.Contracts;

namespace QuareVel.Crc.Services;

/// <summary>
/// CRC-16 with polynomial 0x1021, processed most significant bit first from 0 with no final XOR
/// (the 16-bit counterpart of <see cref="Crc8CheckSumService"/>).
/// </summary>
internal class Crc16ChecksumService : IComputeCrc16ChecksumService
{
	private readonly Lazy<ushort[]> _lazyCrcTable = new(InitializeCrcTable);

	public ushort GetChecksum(ArraySegment<byte> data)
	{
		ushort crc = 0;

		for (int i = data.Offset; i < data.Offset + data.Count; i++)
		{
			crc = (ushort)((crc << 8) ^ _lazyCrcTable.Value[(crc >> 8) ^ data.Array[i]]);
		}

		return crc;
	}

	private static ushort[] InitializeCrcTable()
	{
		const ushort polynomial = 0x1021;
		var table = new ushort[256];

		for (int i = 0; i < table.Length; i++)
		{
			int temp = i << 8;

			for (int j = 0; j < 8; j++)
			{
				temp = (temp & 0x8000) != 0 ? (temp << 1) ^ polynomial : temp << 1;
			}

			table[i] = (ushort)temp;
		}

		return table;
	}
}
