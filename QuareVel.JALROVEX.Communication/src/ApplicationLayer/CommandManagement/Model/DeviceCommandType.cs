/*
 * Marks whether a command sends data to the device or receives data from it.
 */
namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model
{
    public enum DeviceCommandType
    {
        SendingDataCommand,

        ReceivingDataCommand
    }
}
