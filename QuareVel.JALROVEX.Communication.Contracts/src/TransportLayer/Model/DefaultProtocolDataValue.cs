/*
 * Fixed protocol values; TransmissionHeaderSignal has the value 0x2468.
 */
namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model
{
    public enum DefaultProtocolDataValue
    {
        TransmissionHeaderSignal = 0x2468
    }
}
