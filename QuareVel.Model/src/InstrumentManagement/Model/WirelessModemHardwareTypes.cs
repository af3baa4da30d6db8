/*
 * Uint codes for wireless modem hardware. The values are explicit and unordered, so sorting by
 * value differs from declaration order.
 */
namespace QuareVel.InstrumentManagement.Model
{
    public enum WirelessModemHardwareTypes : uint
    {
        Tc65I = 0x41,
        Tc65Ix = 0x42,
        Egs5 = 0x5,
        Egs5X = 0x6,
        Ehs5 = 15,
        Ehs6 = 16,
        Ehs8 = 18,
        Els61E = 3610,
        Pls62 = 562
    }
}
