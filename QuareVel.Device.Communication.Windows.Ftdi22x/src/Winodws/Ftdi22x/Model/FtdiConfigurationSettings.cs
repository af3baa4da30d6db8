/*
 * Carries nullable FTDI port settings. The constructor fills defaults: a 5000 ms open-port
 * detection timeout, a 1000 ms inspection interval, 50 for detection delay and 115200 speed, any
 * of which a caller may override or clear.
 */
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Model
{
    public class FtdiConfigurationSettings
    {
        public int? PortInspectionIntervallInMs { get; set; }
        public int? OpenPortDetectionTimeoutInMs { get; set; }
        public CommunicationSpeedType? Speed { get; set; }
        public int? PortDetectionDelay { get; set; }

        public FtdiConfigurationSettings()
        {
            OpenPortDetectionTimeoutInMs = 5000;
            PortInspectionIntervallInMs = 1000;

            PortDetectionDelay = 50;
            Speed = CommunicationSpeedType.CS_115200;
        }
    }
}
