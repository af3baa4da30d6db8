/*
 * Declares a parameterless reset of the patient demographics layout configuration.
 */
namespace QuareVel.LayoutConfiguration;

public interface IProvideResetPatientDemographicsUiLayoutConfigurationService
{
    void Reset();
}
