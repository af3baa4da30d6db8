/*
 * Numbers device screens as 16-bit values; TestScreen, 0, is the only member.
 */
namespace QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model
{
    public enum DeviceScreens : UInt16
    {
        TestScreen = 0,
    }
}
