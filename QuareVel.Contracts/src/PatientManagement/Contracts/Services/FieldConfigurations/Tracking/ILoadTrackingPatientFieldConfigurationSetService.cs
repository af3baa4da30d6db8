/*
 * Contract with two getters for a TrackingPatientFieldConfigurationSet, one named
 * customized-or-default, plus a parameterless Reset.
 */
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;

public interface ILoadTrackingPatientFieldConfigurationSetService
{
    TrackingPatientFieldConfigurationSet GetCustomizedOrDefault();

    TrackingPatientFieldConfigurationSet GetDefault();

    void Reset();
}
