/*
 * Single-method contract returning a TrackingPatientFieldConfigurationSet from no inputs, so any
 * choice of set is made by the implementation.
 */
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;

public interface IProvideTrackingPatientFieldConfigurationSetService
{
    TrackingPatientFieldConfigurationSet Get();
}
