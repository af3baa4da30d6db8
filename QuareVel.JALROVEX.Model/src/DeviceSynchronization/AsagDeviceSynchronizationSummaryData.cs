/*
 * Holds one device's synchronization outcome: the device, downloaded and configuration flash
 * bytes, and advisory text, all null until assigned.
 */
using QuareVel.JALROVEX.Model.DeviceManagement;

namespace QuareVel.JALROVEX.Model.DeviceSynchronization
{
    public class AsagDeviceSynchronizationSummaryData
    {
        public AsagDevice AsagDevice { get; set; }

        public byte[] DownloadedFlashData { get; set; }

        public byte[] ConfigurationFlashData { get; set; }

        public string AdvisoryMessage { get; set; }
    }
}
