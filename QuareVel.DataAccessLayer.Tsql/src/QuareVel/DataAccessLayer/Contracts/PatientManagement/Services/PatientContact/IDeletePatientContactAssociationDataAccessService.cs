/*
 * Defines three ways to delete patient-contact associations: by a contact and patient pair, by the
 * contact alone, or by a patient and a ContactRelationType. Each comes as a synchronous and an
 * asynchronous overload.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact
{
    /// <summary>
    /// Deletes associations between patients and contacts.
    /// </summary>
    public interface IDeletePatientContactAssociationDataAccessService
    {
        /// <summary>
        /// The contact id comes first and the patient id second here, while the asynchronous
        /// overload below takes them in the opposite order, so pass both arguments by name.
        /// </summary>
        void DeletePatientContactAssociation(Guid contactId, Guid patientId);
        Task DeletePatientContactAssociationAsync(Guid patientId, Guid contactId, CancellationToken cancellationToken);

        /// <summary>
        /// Selects associations by the contact id alone, with no patient given.
        /// </summary>
        void DeletePatientContactAssociation(Guid contactId);
        Task DeletePatientContactAssociationAsync(Guid contactId, CancellationToken cancellationToken);

        /// <summary>
        /// Selects the associations of one patient that have the given relation type.
        /// </summary>
        void DeletePatientContactAssociation(Guid patientId, ContactRelationType contactRelationType);
        Task DeletePatientContactAssociationAsync(Guid patientId, ContactRelationType contactRelationType, CancellationToken cancellationToken);
    }
}
