/*
 * Holds the logger name the serial discovery service passes to its log factory.
 */
namespace QuareVel.Device.Communication.Serial.Model;

internal static class SerialCommunicationConstants
{
    #region Declarations

    public static readonly string LoggerName = "Serial";

    #endregion
}
