/*
 * Rate bits: mask a byte with 0x30, e.g. 0x25 & 0x30 gives ASSR_RATE_MIX.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr
{
    public enum AssrRate : byte
    {
        ASSR_RATE_MASK = 0x30,
        ASSR_RATE_40 = 0x00,
        ASSR_RATE_80 = 0x10,
        ASSR_RATE_MIX = 0x20,
    }
}
