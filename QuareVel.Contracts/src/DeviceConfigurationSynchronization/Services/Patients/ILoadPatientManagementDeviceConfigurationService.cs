/*
 * Loads the local and the tracking patient field configuration sets with no inputs, each wrapped
 * in a business result.
 */
using QuareVel.Dto;

using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.DeviceConfigurationSynchronization.Services.Patients
{
    public interface ILoadPatientManagementDeviceConfigurationService
    {
        DtoBusinessResultEntity<LocalPatientFieldConfigurationSet> GetLocalPatientFieldConfiguration();
        DtoBusinessResultEntity<TrackingPatientFieldConfigurationSet> GetTrackingPatientFieldConfiguration();
    }
}
