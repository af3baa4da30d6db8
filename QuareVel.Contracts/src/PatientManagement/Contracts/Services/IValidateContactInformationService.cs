/*
 * Declares checks for whether mother or caregiver data is available, each given the Patient and
 * the matching Contact.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IValidateContactInformationService
{
    bool IsMotherDataAvailable(Patient patient, Contact motherContact);
    bool IsCaregiverDataAvailable(Patient patient, Contact caregiverContact);
}
