/*
 * Deletes patient contacts by contact id, or by patient id plus ContactRelationType, each in sync
 * and async forms returning a bool with a nullable Guid.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.PatientContact;

public interface IDeletePatientContactService
{
    (bool, Guid?) DeletePatientContactAndAllItems(Guid contactId);

    Task<(bool, Guid?)> DeletePatientContactAndAllItemsAsync(
        Guid contactId,
        CancellationToken cancellationToken);

    (bool, Guid?) DeletePatientContactAndAllItems(Guid patientId, ContactRelationType contactRelationType);

    /// <summary>
    /// This overload differs from the contact-id form only by keying on the patient and adding a
    /// ContactRelationType.
    /// </summary>
    Task<(bool, Guid?)> DeletePatientContactAndAllItemsAsync(
        Guid patientId,
        ContactRelationType contactRelationType,
        CancellationToken cancellationToken);
}
