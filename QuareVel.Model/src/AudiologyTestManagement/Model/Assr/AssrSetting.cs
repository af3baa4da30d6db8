/*
 * Decodes an ASSR settings block from a raw byte array into typed properties. It reads at fixed
 * offsets through the supplied conversion service. The firmware revision picks how bytes 16 and 17
 * are read. The name comes from the trailing 22-byte region.
 */
using System;
using System.Linq;
using System.Text;

using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;

namespace QuareVel.AudiologyTestManagement.Model.Assr
{
    public class AssrSetting
    {
        #region Contructor

        /// <summary>
        /// Requires a non-null array of at least 42 bytes, 20 bytes of fields plus 22 for the name.
        /// A null array and a short one both raise ArgumentNullException.
        /// </summary>
        public AssrSetting(byte[] rawData, int? firmwareRevision, IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
        {
            if (rawData == null || rawData.Length < 42)
                throw new ArgumentNullException("firmwareRevision", "firmwareRevision is either null or < 42");

            // Fixed offsets: byte 0, byte 1, a 16-bit value at 2, a 32-bit value at 4, then 16-bit
            // values at 8, 10, 12 and 14.
            Version = convertFlashToPcDataValueService.ToUInt8(rawData, 0);
            Criterion = convertFlashToPcDataValueService.ToUInt8(rawData, 1);
            Band = convertFlashToPcDataValueService.ToUInt8(rawData, 1);
            FrequencyFlag = convertFlashToPcDataValueService.ToUInt16(rawData, 2);
            LevelFlag = convertFlashToPcDataValueService.ToUInt32(rawData, 4);
            Timeout = convertFlashToPcDataValueService.ToUInt16(rawData, 8);
            StartLevel = convertFlashToPcDataValueService.ToUInt16(rawData, 10);
            MinimumLevel = convertFlashToPcDataValueService.ToUInt16(rawData, 12);
            MaximumLevel = convertFlashToPcDataValueService.ToUInt16(rawData, 14);

            // firmwareRevision is int?, and a lifted >= with null yields false, so a missing
            // revision takes the older layout. For example 6090 reads single bytes at 16 and 17,
            // while 6089 reads one 16-bit value at 16 and leaves MinimumNoise null.
            if (firmwareRevision >= 6090)
            {
                AdaptiveMode = convertFlashToPcDataValueService.ToUInt8(rawData, 16);
                MinimumNoise = convertFlashToPcDataValueService.ToUInt8(rawData, 17);
            }
            else
            {
                AdaptiveMode = convertFlashToPcDataValueService.ToUInt16(rawData, 16);
                MinimumNoise = null;
            }
            N40Hz4Freqs = convertFlashToPcDataValueService.ToUInt16(rawData, 18);

            // Bytes 20 through 41 hold the name. Encoding.Unicode is UTF-16 little-endian, so this
            // is at most 11 characters, and bytes past offset 41 are ignored.
            var nameBuffer = rawData.Skip(20).Take(22).ToArray();

            Name = convertFlashToPcDataValueService.ToString(nameBuffer, Encoding.Unicode);
        }

        #endregion
        #region Properties

        public byte Version { get; set; }

        public byte Criterion { get; set; }

        public byte Band { get; set; }

        public ushort FrequencyFlag { get; set; }

        public uint LevelFlag { get; set; }

        public ushort Timeout { get; set; }

        public ushort StartLevel { get; set; }

        public ushort MinimumLevel { get; set; }

        public ushort MaximumLevel { get; set; }

        public ushort AdaptiveMode { get; set; }

        public ushort N40Hz4Freqs { get; set; }

        /// <summary>
        /// Null when the older firmware layout was decoded.
        /// </summary>
        public ushort? MinimumNoise { get; set; }

        /// <summary>
        /// The constructor never sets this, so it stays 0 unless assigned afterwards.
        /// </summary>
        public ushort Average { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
