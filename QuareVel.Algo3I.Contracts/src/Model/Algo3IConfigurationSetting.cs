/*
 * Holds serial-port settings: how the port is found, a manually set port name, and two timeouts
 * that the constructor defaults to 1500 ms and 30000 ms.
 */
namespace QuareVel.Algo3I.Contracts.Model
{
    public class Algo3IConfigurationSetting
    {
        public string ManualConfiguredComPort { get; set; }

        public Algo3IPortDetectionType PortDetectionType { get; set; }

        public int DataReceiveHandlerTimeoutInMs { get; set; }

        public int DeviceTransmissionStartTimeoutInMs { get; set; }

        public Algo3IConfigurationSetting()
        {
            DataReceiveHandlerTimeoutInMs = 1500;
            DeviceTransmissionStartTimeoutInMs = 30_000;
        }
    }
}
