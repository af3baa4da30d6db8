/*
 * Factory contract that creates a PatientScreeningInformation for the given patient id.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation
{
    public interface IProvidePatientScreeningInformationFactoryService
    {
        PatientManagement.Model.PatientScreeningInformation Create(Guid patientId);
    }
}
