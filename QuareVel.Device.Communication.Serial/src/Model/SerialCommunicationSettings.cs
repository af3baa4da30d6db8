/*
 * Serial discovery settings. The constructor sets defaults of 5000 ms, 1000 ms and 115200 bps, and
 * each property is nullable.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.Device.Communication.Serial.Model;

public class SerialCommunicationSettings
{
    #region Constructor

    public SerialCommunicationSettings()
    {
        // DiscoverSerialPorts waits at most this many milliseconds, and uses 5000 when the value
        // is null.
        OpenPortDetectionTimeoutInMs = 5_000;
        PortInspectionIntervalInMs = 1000;
        Speed = CommunicationSpeedType.Bps115200;
    }

    #endregion

    #region Properties

    public int? PortInspectionIntervalInMs { get; set; }
    public int? OpenPortDetectionTimeoutInMs { get; set; }
    
    public CommunicationSpeedType? Speed { get; set; }

    #endregion
}
