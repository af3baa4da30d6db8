/*
 * Screen identifiers stored as ushort; only TestScreen, value 0, is defined.
 */
namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model
{
    public enum DeviceScreens : ushort
    {
        TestScreen = 0
    }
}
