/*
 * Trims stray bytes that arrive ahead of a protocol frame in a received buffer.
 * SkipLeadingInvalidProtocolData scans for the two-byte start sequence and accepts a match only
 * when the 16-bit value four bytes after it, read through the flash-to-PC converter, equals the
 * header signal. The buffer is then returned from that match onward, so noise 00 01 followed by a
 * frame at index 2 loses its first two bytes.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services;

internal class ProtocolRawDataAdjustmentService : IAdjustProtocolRawDataService
{
    // ReSharper disable once InconsistentNaming
    private static readonly byte[] ValidProtocolStartData = new byte[] { 0x42, 0x43 };
    private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConversionService;

    /// <inheritdoc />
    public ProtocolRawDataAdjustmentService(IConvertFlashToPcDataValueService flashToPcDataValueConversionService)
    {
        _flashToPcDataValueConversionService = flashToPcDataValueConversionService ??
                                               throw new ArgumentNullException(nameof(flashToPcDataValueConversionService));
    }

    /// <inheritdoc />
    public byte[] SkipLeadingInvalidProtocolData(byte[] receivedData)
    {
        // Buffers shorter than the start sequence are returned unchanged, since no start can be
        // found in them.
        if (!receivedData.Any() || receivedData.Length < ValidProtocolStartData.Length)
        {
            return receivedData;
        }

        // Stays empty when no confirmed frame start is found, so a buffer with no frame start is
        // returned as an empty array.
        byte[] returnData = new byte[] { };
        var totalBytes = receivedData.Length;

        for (var index = 0; index < totalBytes; index++)
        {
            var startByteSequenceFound = true;
            for (var subIndex = 0; subIndex < ValidProtocolStartData.Length; subIndex++)
            {
                if ((index + subIndex < totalBytes) && (receivedData[index + subIndex] == ValidProtocolStartData[subIndex]))
                {
                    continue;
                }

                startByteSequenceFound = false;
                break;
            }

            if (startByteSequenceFound)
            {
                // Reading the tag needs the bytes at index+4 and index+5, so six bytes from the
                // match are required; a start sequence found closer to the end returns the whole
                // buffer untouched.
                if (totalBytes < index + 6)
                {
                    returnData = receivedData;
                    break;
                }

                // A conversion failure only rejects this candidate; the scan continues at the next
                // index.
                try
                {
                    ushort providedProtocolStartTag = _flashToPcDataValueConversionService.ToUInt16(receivedData, index + 4);
                    if (providedProtocolStartTag == 0x2468)
                    {
                        returnData = receivedData.Skip(index).ToArray();
                        break;
                    }
                }
                catch (Kernel.Contracts.Model.DataConverterException)
                {
                    // ignore trying to cast the magic number.
                }
            }
        }

        return returnData;
    }
}
