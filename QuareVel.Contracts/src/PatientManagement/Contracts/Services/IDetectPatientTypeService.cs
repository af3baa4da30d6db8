/*
 * Declares four boolean checks on a Patient; only the session check also needs the patient's
 * Contact.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IDetectPatientTypeService
{
    bool IsAnonymousPatient(Patient patient);
    bool IsSessionPatient(Patient patient, Contact patientContact);
    bool IsTrackingPatient(Patient patient);
    bool IsLocallyManagedPatient(Patient patient);
}
