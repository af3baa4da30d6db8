using QuareVel.Extensions.Contracts.Services;
using System.Text;

namespace QuareVel.Extensions.Services
{
    /// <summary>
    /// Provides methods for generating dumps of different datatypes.
    /// </summary>
    internal class HexDumpService : IProvideHexDumpService
    {
        /// <summary>
        /// Converts raw data to hex format.
        /// </summary>
        /// <returns>The hex dump.</returns>
        public string GetHexDump(byte[] data, string prefix = null)
        {
            if (data == null)
            {
                return string.Empty; 
            }

            var output = new StringBuilder();
            // The prefix goes in front of the whole dump, not in front of each byte.
            output.Append($"{prefix ?? string.Empty}");
            output.Append(ToHex(data, 0, data.Length));
            return output.ToString();
        }

        /// <summary>
        /// Gets the hexdump of the specified value.
        /// </summary>
        /// <param name="data">The value.</param>
        /// <param name="prefix">The prefix.</param>
        public string GetHexDump(ushort data, string prefix = null)
        {
            var output = new StringBuilder();
            output.Append($"{prefix ?? string.Empty}");
            // The value is written as lowercase hex, at least two digits, e.g. 0x1A3 gives "1a3".
            output.Append($"{data:x2}");
            return output.ToString();
        }

        /// <summary>
        /// Converts the specified string to a hexdump with the option of using ASCII or UTF16LE.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="useAscii">if set to <c>true</c> use ascii encoding.</param>
        /// <param name="prefix">The prefix.</param>
        public string GetHexDump(string text, bool useAscii, string prefix)
        {
            var output = new StringBuilder();  
            // Unicode here means UTF-16 little endian, two bytes per character, e.g. "A" gives "41
            // 00".
            var encodedBuffer = useAscii ? Encoding.ASCII.GetBytes(text) : Encoding.Unicode.GetBytes(text);
            if (encodedBuffer.Length > 0)
            {
                output.Append($"{prefix ?? string.Empty}");
                foreach (var element in encodedBuffer)
                {
                    output.AppendFormat("{0:x2} ", element);
                }

                // This removes the trailing space after the last byte. It only runs when at least
                // one byte was written.
                output.Remove(output.Length - 1, 1);
            }

            return output.ToString();
        }

        /// <summary>
        /// Converts an byte array to hex format.
        /// </summary>
        /// <param name="array">The byte array.</param>
        /// <param name="start">Offset where to start converting in the byte array.</param>
        /// <param name="length">The length that should be converted in the byte array</param>
        /// <returns>The byte array as string in hex format.</returns>
        private string ToHex(byte[] array, int start, int length)
        {
            var output = new StringBuilder();
            if (array != null && array.Length != 0)
            {
                // The end index is clamped to the array length, so an oversized length never reads
                // past the array.
                long end = start + GetMaxLength(array.Length, start, length);
                for (int i = start; i < end; i++)
                {
                    output.AppendFormat("{0:x2} ", array[i]);
                }

                if (output.Length != 0)
                    output.Length--;  // Remove trailing space
            }

            return output.ToString();
        }

        /// <summary>
        /// Gets the maximum length of the data.
        /// </summary>
        /// <param name="rawDataLength">Length of the raw data.</param>
        /// <param name="copyStart">The copy starts position.</param>
        /// <param name="copyLength">Length of the copy.</param>
        private static long GetMaxLength(long rawDataLength, long copyStart, long copyLength)
        {
            var maxLength = 0L;
            if (copyStart + copyLength < rawDataLength)
            {
                maxLength = copyLength;
            }
            else if (copyStart < rawDataLength)
            {
                maxLength = rawDataLength - copyStart;
            }

            return maxLength;
        }
    }
}
