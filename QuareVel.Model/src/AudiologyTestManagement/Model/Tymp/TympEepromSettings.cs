/*
 * Lays out six fields sequentially with one-byte packing, so marshalling yields exactly ten
 * unpadded bytes in declaration order.
 */
using System.Runtime.InteropServices;

namespace QuareVel.AudiologyTestManagement.Model.Tymp
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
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
