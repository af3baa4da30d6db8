using System;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.Model
{
    /// <summary>
    /// Allows to set up device detection behavior.
    /// </summary>
    /// <remarks>
    /// <para>In the context of ANNA this should eventually be added to the settings system.</para>
    /// </remarks>
    public class DeviceDetectionConfiguration
    {
        /// <summary>
        /// Defaults: inspect channels every second, check the DSR line, and reload full device
        /// information every 60 cycles, about one minute at 1000 ms.
        /// </summary>
        public DeviceDetectionConfiguration()
        {
            CommunicationChannelsInspectionIntervalMs = 1000;
            IsDsrCheckEnabled = true;
            ReloadDeviceFullInformationIterations = 60;
        }

        /// <summary>
        /// Interval for checking incoming device full information update
        /// </summary>
        public Int32 CommunicationChannelsInspectionIntervalMs { get; set; }

        /// <summary>
        /// How many inspection cycles to wait before requesting full device information
        /// </summary>
        public Int32 ReloadDeviceFullInformationIterations { get; set; }

        /// <summary>
        /// Configuration of using DSR line for device detection (only for RS232 communication)
        /// </summary>
        public Boolean IsDsrCheckEnabled { get; set; }
    }
}
