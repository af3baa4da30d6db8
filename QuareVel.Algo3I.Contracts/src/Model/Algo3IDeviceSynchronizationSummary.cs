/*
 * Lists summary states of a device synchronization (transmission start, success and failure) using
 * the spaced codes 10, 50 and 100.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.PatientManagement.Contracts.Model;

namespace QuareVel.Algo3I.Contracts.Model
{
    public enum Algo3IDeviceSynchronizationSummary
    {
        DeviceSynchronizationStartDeviceTransmission = 10,

        DeviceSynchronizationSuccessfully = 50,

        DeviceSynchronizationFailed = 100
    }
}
