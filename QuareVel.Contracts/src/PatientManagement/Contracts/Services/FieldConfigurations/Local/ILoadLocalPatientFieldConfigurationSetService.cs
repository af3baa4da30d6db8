/*
 * Declares getting a LocalPatientFieldConfigurationSet, or a default, and resetting it; both calls
 * are blocking.
 */
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Local
{
    public interface ILoadLocalPatientFieldConfigurationSetService
    {
        LocalPatientFieldConfigurationSet GetOrDefault();
        void Reset();
    }
}
