/*
 * Loads a patient's contacts with an optional ContactRelationType filter, or a single contact by
 * id, each with a cancellable async twin.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.PatientContact;

public interface ILoadPatientContactService
{
    /// <summary>
    /// Contact is written as PatientManagement.Model.Contact so the patient-management model type
    /// is picked explicitly.
    /// </summary>
    IEnumerable<PatientManagement.Model.Contact> LoadByPatient(Guid patientId, ContactRelationType? contactRelationType);
        
    Task<IEnumerable<PatientManagement.Model.Contact>> LoadByPatientAsync(
        Guid patientId,
        ContactRelationType? contactRelationType,
        CancellationToken cancellationToken);

    PatientManagement.Model.Contact Load(Guid contactId);

    Task<PatientManagement.Model.Contact> LoadAsync(
        Guid contactId,
        CancellationToken cancellationToken);
}
