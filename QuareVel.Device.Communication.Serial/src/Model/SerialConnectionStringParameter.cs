/*
 * Holds the connection string key and the signature value that InspectSerialPort writes for each
 * discovered serial port.
 */
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Device.Communication.Serial.Model;

public static class SerialConnectionStringParameter 
{
    #region Declarations

    public static string SerialChannelTypeSignature = $"{CommunicationChannelTypeSignatures.CommunicationChannelTypeSerialPort}";
    public static string PortName = "PortName";

    #endregion
}
