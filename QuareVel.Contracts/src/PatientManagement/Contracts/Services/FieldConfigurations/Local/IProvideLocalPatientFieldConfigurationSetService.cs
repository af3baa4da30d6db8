/*
 * Declares a parameterless getter for the LocalPatientFieldConfigurationSet.
 */
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Local;

public interface IProvideLocalPatientFieldConfigurationSetService
{
    LocalPatientFieldConfigurationSet Get();
}
