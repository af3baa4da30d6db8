/*
 * Byte-exact image of DPOAE diagnostic EEPROM settings for marshalling: the sequential layout with
 * Pack=1 leaves no padding and gives 44 bytes, so the field order and types fix every offset.
 */
using System.Runtime.InteropServices;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic
{
    /// <summary>
    /// Offsets follow from the sizes, e.g. name0 starts at 8, freq_flags at 30 and pressure at 40;
    /// adding, removing or reordering a field moves everything after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 0x1)]
    public struct DpdiagEepromStruct
    {
        public byte version;
        public byte hires_mode;
        public ushort fstart;
        public ushort fstop;
        public ushort fdelta;
        public ushort name0;
        public ushort name1;
        public ushort name2;
        public ushort name3;
        public ushort name4;
        public ushort name5;
        public ushort name6;
        public ushort name7;
        public ushort name8;
        public ushort name9;
        public ushort name10;
        public byte freq_flags;
        public byte level_flags;
        public byte option_flags;
        public byte per_octave;
        public byte l1_mode;
        public byte avg_minmax;
        public byte dp_min_level;
        public byte overall_crit;
        public byte db_crit;
        public byte dummy;
        public short pressure;
        public byte n_recal;
        public byte version_check;
    }
}
