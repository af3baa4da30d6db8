using QuareVel.Dto.PatientManagement;
using QuareVel.InstrumentManagement.Contracts.Model;

namespace QuareVel.DeviceConfigurationSynchronization.Services.Patients
{
    /// <summary>
    /// Provides tracking related patient management service.
    /// </summary>
    public interface IProvideTrackingRelatedPatientsService
    {
        /// <summary>
        /// Gets the tracking related patients from the device manufacturer.
        /// </summary>
        /// <param name="deviceManufacturer">Device vendor and manufacturer information.</param>
        IEnumerable<DtoDevicePatient> GetDevicePatients(IProvideManufacturerInformation deviceManufacturer);
    }
}
