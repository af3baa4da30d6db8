/*
 * Answers whether a given patient field number is available for the view.
 */
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.Contracts.PatientManagement;

public interface IVerifyConfigurablePatientViewFieldAvailabilityService
{
    bool IsAvailable(PatientFieldNumber fieldNumber);
}
