/*
 * Marks whether a command sends data or receives data.
 */
namespace QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model
{
    public enum DeviceCommandType
    {
        SendingDataCommand,
        ReceivingDataCommand
    }
}
