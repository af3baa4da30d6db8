/*
 * Carries one firmware release: identifying metadata, a nullable UrgentBelow value, language pack
 * details, the packed firmware bytes, and additional files keyed by their path on the instrument.
 * No property is initialized, so every reference property starts null.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.JALROVEX.Model.Firmwares
{
    public class FirmwarePackage
    {
        //
        // Metadata
        //
        public Guid InstrumentType { get; set; }
        public DateTime Date { get; set; }
        public string Version { get; set; }
        public long BuildNumber { get; set; }
        public long? UrgentBelow { get; set; }
        public string LanguagePack { get; set; }
        public IEnumerable<string> LanguageCodes { get; set; }

        //
        // Firmware img2 LZMA packed binary
        //
        public byte[] Firmware { get; set; }

        //
        // Dictionary containing path on instrument + data + hash tuple
        //
        public Dictionary<string, (byte[] Data, byte[] Hash)> AdditionalFiles { get; set; }
    }
}
