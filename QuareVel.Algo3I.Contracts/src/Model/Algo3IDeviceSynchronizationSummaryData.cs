/*
 * Pairs the device description with the raw flash bytes downloaded from it, so both travel
 * together as the data of a synchronization summary.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.PatientManagement.Contracts.Model;
using QuareVel.UserManagement;
using QuareVel.UserManagement.Contracts.Model;

namespace QuareVel.Algo3I.Contracts.Model
{
    public class Algo3IDeviceSynchronizationSummaryData
    {
        public Algo3IDeviceInformation Algo3IDevice { get; set; }

        public byte[] DownloadedFlashData { get; set; }
    }
}
