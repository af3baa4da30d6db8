/*
 * Ten-byte packed layout of tympanometry EEPROM settings: three shorts at offsets 0, 2 and 4, two
 * bytes at 6 and 7, then ToneFreq at 8.
 */
using System.Runtime.InteropServices;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp
{
    [StructLayout(LayoutKind.Sequential, Pack = 0x01)]
    public struct TympEepromSettings
    {
        public short DaPaMax;
        public short DaPaMin;
        public short DaPaPerSec;
        public byte Version;
        public byte DummyToBecomeFlags;
        public ushort ToneFreq;
    }
}
