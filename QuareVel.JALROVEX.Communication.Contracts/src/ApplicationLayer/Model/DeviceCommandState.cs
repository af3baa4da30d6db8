/*
 * Names the states a device command can report, from sending and acknowledgement through execution
 * to failure, cancel and timeout; Unknown, value 0, is the default.
 */
namespace QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model
{
    public enum DeviceCommandState
    {
        Unknown,
        SendingOut,
        SentOut,
        Acknowledged,
        NotAcknowledged,
        Performing,
        Performed,
        Failed,
        InstrumentAbort,
        Canceled,
        TransmissionError,
        TimedOut,
        CommunicationChannelIsNotAvailable,
        AbortingCommandExecution
    }
}
