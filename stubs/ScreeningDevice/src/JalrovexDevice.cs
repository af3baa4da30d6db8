// Stand-in for a screening device on an FTDI USB port: the device is not rebuilt. It speaks the
// block protocol the program sends (a 30-byte header of command, 0x2468 signal, payload size,
// block number, block count, state and the payload's MD5, then the payload), checks each block's
// MD5 and answers the commands the program sends from its memory: the flash image (records of
// fields, each a 16-bit field number, a 16-bit size and the data, a record starting with field
// 0x6000), the information and licence records it reports, and the files of its storage. All of
// them hold what a test writes there with the program's own flash data code.
// A firmware image here is the information records the firmware reports once installed. The
// device does not encrypt; an encrypted command is aborted.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FTD2XX_NET;

namespace ScreeningDevice;

public class JalrovexDevice : SimulatedFtdiDevice
{
    private const int HeaderSize = 30;
    private const ushort Signal = 0x2468;
    private const int DataBlockSize = 4096;
    private const ushort Requested = 0, Acknowledged = 1, NotAcknowledged = 2, Aborted = 3;

    private readonly List<byte> _input = new();
    private readonly List<byte> _commandPayload = new();
    private List<Block> _answer;
    private int _answerBlock;

    public JalrovexDevice(uint id, uint locationId, string serialNumber, string description)
        : base(id, locationId, serialNumber, description, 115200)
    {
    }

    /// <summary>
    /// The records of the flash memory, without the end marker.
    /// </summary>
    public List<byte> Flash { get; } = new();

    public byte[] Information { get; set; } = Array.Empty<byte>();

    public byte[] License { get; set; } = Array.Empty<byte>();

    public Dictionary<string, byte[]> Files { get; } = new(StringComparer.OrdinalIgnoreCase);

    public uint StorageBytesFree { get; set; } = 64 * 1024 * 1024;

    /// <summary>
    /// The messages the program showed on the device's display, the last one last.
    /// </summary>
    public List<byte[]> DisplayedMessages { get; } = new();

    /// <summary>
    /// The commands the device refuses: it aborts them instead of carrying them out.
    /// </summary>
    public HashSet<string> RefusedCommands { get; } = new();

    /// <summary>
    /// Line noise: the next data blocks the device sends arrive with a payload byte changed.
    /// </summary>
    public int NoisyBlocks { get; set; }

    public bool IsSwitchedOn
    {
        get => DataSetReady;
        set => DataSetReady = value;
    }

    protected override void Receive(byte[] data)
    {
        if (!IsSwitchedOn)
            return;
        _input.AddRange(data);
        while (TryTakeBlock(out var block))
            Handle(block);
    }

    private bool TryTakeBlock(out Block block)
    {
        block = null;
        // Bytes before a header are noise.
        while (_input.Count >= 6 && !(_input[0] == 'B' && _input[1] == 'C' && ToUInt16(_input, 4) == Signal))
            _input.RemoveAt(0);
        if (_input.Count < HeaderSize || _input.Count < HeaderSize + ToUInt16(_input, 6))
            return false;
        var size = ToUInt16(_input, 6);
        block = new Block(Encoding.ASCII.GetString(_input.Take(4).ToArray()), ToUInt16(_input, 8), ToUInt16(_input, 10),
            ToUInt16(_input, 12), _input.Skip(14).Take(16).ToArray(), _input.Skip(HeaderSize).Take(size).ToArray());
        _input.RemoveRange(0, HeaderSize + size);
        return true;
    }

    private void Handle(Block block)
    {
        if (block.Payload.Length > 0 && !Md5(block.Payload).SequenceEqual(block.CheckSum))
        {
            SendBlock(new Block(block.Command, block.Number, block.Total, NotAcknowledged, null, Array.Empty<byte>()));
            return;
        }

        switch (block.State)
        {
            case Requested when IsAnswerCommand(block.Command):
                var data = Answer(block.Command, block.Payload);
                _answer = data == null ? null : Split(block.Command, data);
                _answerBlock = 0;
                if (_answer == null)
                    SendBlock(new Block(block.Command, 0, 1, Aborted, null, Array.Empty<byte>()));
                else
                    SendBlock(_answer[0]);
                break;
            case Requested:
                if (block.Number == 0)
                    _commandPayload.Clear();
                _commandPayload.AddRange(block.Payload);
                if (block.Number + 1 < block.Total)
                {
                    SendBlock(new Block(block.Command, block.Number, block.Total, Acknowledged, null, Array.Empty<byte>()));
                    break;
                }

                var reply = RefusedCommands.Contains(block.Command) ? null : Execute(block.Command, _commandPayload.ToArray());
                SendBlock(new Block(block.Command, block.Number, block.Total, reply == null ? Aborted : Acknowledged, null, reply ?? Array.Empty<byte>()));
                AfterAcknowledge(block.Command, _commandPayload.ToArray());
                break;
            case Acknowledged when _answer != null && block.Command == _answer[0].Command:
                if (++_answerBlock < _answer.Count)
                    SendBlock(_answer[_answerBlock]);
                else
                    _answer = null;
                break;
            case NotAcknowledged when _answer != null && block.Command == _answer[0].Command:
                SendBlock(_answer[_answerBlock]);
                break;
            case Aborted:
                _answer = null;
                break;
        }
    }

    private static bool IsAnswerCommand(string command) =>
        command is "BCDI" or "BCYG" or "BCGF" or "BCGZ" or "BCRE" or "BCLS" or "BCf5" or "BCfx" or "BCcp";

    /// <summary>
    /// The data a command asks for; null when the device can't give it.
    /// </summary>
    private byte[] Answer(string command, byte[] payload)
    {
        switch (command)
        {
            case "BCDI": return Information;
            case "BCYG": return License;
            case "BCGF": return FlashWithEndMarker();
            case "BCGZ": return ZlibCompress(FlashWithEndMarker());
            // Ready, no error.
            case "BCRE": return new byte[2];
            case "BCLS": return Directory();
            case "BCf5": return Files.TryGetValue(FileName(payload), out var hashed) ? Md5(hashed) : null;
            case "BCfx": return BitConverter.GetBytes(Files.TryGetValue(FileName(payload), out var file) ? (uint)file.Length : 0u);
            case "BCcp": return Files.TryGetValue(FileName(payload), out var copied) ? copied : null;
            default: return null;
        }
    }

    /// <summary>
    /// Carries out a command with the data the computer sent; the reply goes back with the
    /// acknowledgement, null aborts the command.
    /// </summary>
    private byte[] Execute(string command, byte[] payload)
    {
        switch (command)
        {
            case "BCSF":
                Flash.AddRange(payload);
                return Array.Empty<byte>();
            case "BCSZ":
                Flash.AddRange(ZlibDecompress(payload));
                return Array.Empty<byte>();
            case "BCET":
                RemoveRecords(record => Field(record, 0x6001) is { } type && type.SequenceEqual(payload.Take(2)));
                return Array.Empty<byte>();
            case "BCEG":
            case "BCDB":
                var ids = Enumerable.Range(0, payload.Length / 16).Select(i => payload.Skip(i * 16).Take(16).ToArray()).ToList();
                RemoveRecords(record => Field(record, 0x6005) is { } id && ids.Any(i => i.SequenceEqual(id)));
                return Array.Empty<byte>();
            case "BCCP":
                // The name, two NULs, the 32-bit size and 0xFF fill up to 512 bytes, then the content.
                var name = FileName(payload);
                var size = BitConverter.ToUInt32(payload, name.Length + 2);
                Files[name] = payload.Skip(512).Take((int)size).ToArray();
                return Array.Empty<byte>();
            case "BCRM":
                return Files.Remove(FileName(payload)) ? Array.Empty<byte>() : null;
            case "BCQF":
                Files.Clear();
                return Array.Empty<byte>();
            case "BCFW":
                Information = payload;
                return Array.Empty<byte>();
            case "BCII":
            case "BCIS":
            case "BCIX":
                DisplayedMessages.Add(payload);
                return Array.Empty<byte>();
            case "BCXX":
                return payload;
            case "BCST":
            case "BCCI":
            case "BCBR":
            case "BCID":
            case "BCFS":
            case "BCFR":
            case "BCDD":
            case "BCGG":
            case "BCEO":
            case "BCRD":
            case "BCPO":
                return Array.Empty<byte>();
            default:
                return null;
        }
    }

    /// <summary>
    /// Changes that take effect once the acknowledgement has left at the old speed.
    /// </summary>
    private void AfterAcknowledge(string command, byte[] payload)
    {
        switch (command)
        {
            case "BCBR" when payload.Length >= 4:
                BaudRate = BitConverter.ToUInt32(payload, 0);
                break;
            case "BCRD":
            case "BCFW":
                BaudRate = DefaultBaudRate;
                break;
            case "BCPO":
                IsSwitchedOn = false;
                break;
        }
    }

    private List<Block> Split(string command, byte[] data)
    {
        var total = Math.Max(1, (data.Length + DataBlockSize - 1) / DataBlockSize);
        return Enumerable.Range(0, total)
            .Select(i => new Block(command, (ushort)i, (ushort)total, Acknowledged, null, data.Skip(i * DataBlockSize).Take(DataBlockSize).ToArray()))
            .ToList();
    }

    private void SendBlock(Block block)
    {
        var frame = new List<byte>(Encoding.ASCII.GetBytes(block.Command));
        foreach (var value in new[] { Signal, (ushort)block.Payload.Length, block.Number, block.Total, block.State })
            frame.AddRange(BitConverter.GetBytes(value));
        frame.AddRange(block.Payload.Length > 0 ? Md5(block.Payload) : new byte[16]);
        frame.AddRange(block.Payload);
        if (block.Payload.Length > 0 && NoisyBlocks > 0)
        {
            NoisyBlocks--;
            frame[HeaderSize] ^= 0xFF;
        }

        Send(frame.ToArray());
    }

    private byte[] FlashWithEndMarker() => Flash.Concat(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }).ToArray();

    /// <summary>
    /// The storage listing: a name (0xC101) and a size (0xC104) field a file, and the free space
    /// (0xC103).
    /// </summary>
    private byte[] Directory()
    {
        var listing = new List<byte>();
        void AddField(ushort number, byte[] value)
        {
            listing.AddRange(BitConverter.GetBytes(number));
            listing.AddRange(BitConverter.GetBytes((ushort)value.Length));
            listing.AddRange(value);
        }

        foreach (var file in Files)
        {
            AddField(0xC101, Encoding.ASCII.GetBytes(file.Key + "\0"));
            AddField(0xC104, BitConverter.GetBytes((uint)file.Value.Length));
        }

        AddField(0xC103, BitConverter.GetBytes(StorageBytesFree));
        return listing.ToArray();
    }

    private void RemoveRecords(Func<byte[], bool> matches)
    {
        var kept = Records(Flash.ToArray()).Where(record => !matches(record)).SelectMany(record => record).ToList();
        Flash.Clear();
        Flash.AddRange(kept);
    }

    /// <summary>
    /// Splits the flash into records; each starts with field 0x6000.
    /// </summary>
    private static IEnumerable<byte[]> Records(byte[] flash)
    {
        var start = 0;
        var position = 0;
        while (position + 4 <= flash.Length && ToUInt16(flash, position) != 0xFFFF)
        {
            if (ToUInt16(flash, position) == 0x6000 && position > start)
            {
                yield return flash.Skip(start).Take(position - start).ToArray();
                start = position;
            }

            position += 4 + ToUInt16(flash, position + 2);
        }

        if (position > start)
            yield return flash.Skip(start).Take(position - start).ToArray();
    }

    private static byte[] Field(byte[] record, ushort number)
    {
        for (var position = 0; position + 4 <= record.Length; position += 4 + ToUInt16(record, position + 2))
            if (ToUInt16(record, position) == number)
                return record.Skip(position + 4).Take(ToUInt16(record, position + 2)).ToArray();
        return null;
    }

    private static string FileName(byte[] payload) => Encoding.ASCII.GetString(payload.TakeWhile(b => b != 0).ToArray());

    private static ushort ToUInt16(IList<byte> data, int index) => (ushort)(data[index] | data[index + 1] << 8);

    private static byte[] Md5(byte[] data)
    {
        using var md5 = MD5.Create();
        return md5.ComputeHash(data);
    }

    /// <summary>
    /// zlib format: a two-byte header, the deflated data and the Adler-32 of the data.
    /// </summary>
    private static byte[] ZlibCompress(byte[] data)
    {
        using var output = new MemoryStream();
        output.WriteByte(0x78);
        output.WriteByte(0x9C);
        using (var deflate = new DeflateStream(output, CompressionMode.Compress, true))
            deflate.Write(data, 0, data.Length);
        uint a = 1, b = 0;
        foreach (var value in data)
        {
            a = (a + value) % 65521;
            b = (b + a) % 65521;
        }

        output.Write(new[] { (byte)(b >> 8), (byte)b, (byte)(a >> 8), (byte)a }, 0, 4);
        return output.ToArray();
    }

    private static byte[] ZlibDecompress(byte[] data)
    {
        using var input = new MemoryStream(data, 2, data.Length - 2);
        using var deflate = new DeflateStream(input, CompressionMode.Decompress);
        using var output = new MemoryStream();
        deflate.CopyTo(output);
        return output.ToArray();
    }

    private sealed class Block(string command, ushort number, ushort total, ushort state, byte[] checkSum, byte[] payload)
    {
        public string Command { get; } = command;
        public ushort Number { get; } = number;
        public ushort Total { get; } = total;
        public ushort State { get; } = state;
        public byte[] CheckSum { get; } = checkSum;
        public byte[] Payload { get; } = payload;
    }
}
