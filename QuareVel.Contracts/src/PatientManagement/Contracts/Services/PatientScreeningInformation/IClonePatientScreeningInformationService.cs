/*
 * Single-method contract producing a PatientScreeningInformation from a given one; the parameter
 * and the result share the same model type.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation
{
    public interface IClonePatientScreeningInformationService
    {
        PatientManagement.Model.PatientScreeningInformation Clone(PatientManagement.Model.PatientScreeningInformation patientScreeningInformation);
    }
}
