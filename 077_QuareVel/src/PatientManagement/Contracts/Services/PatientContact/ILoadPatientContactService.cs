using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.PatientContact;

/// <summary>
/// Loads contacts by patient or by contact id.
/// </summary>
public interface ILoadPatientContactService
{
    /// <summary>
    /// Null for contactRelationType gives contacts of every relation type.
    /// </summary>
    IEnumerable<Model.Contact> LoadByPatient(Guid patientId, ContactRelationType? contactRelationType);
        
    Task<IEnumerable<Model.Contact>> LoadByPatientAsync(
        Guid patientId,
        ContactRelationType? contactRelationType,
        CancellationToken cancellationToken);

    Model.Contact Load(Guid contactId);

    Task<Model.Contact> LoadAsync(
        Guid contactId,
        CancellationToken cancellationToken);
}
