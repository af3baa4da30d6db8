/*
 * Defines how to load one contact by its id, or the contacts linked to a patient, optionally
 * narrowed by a ContactRelationType, either synchronously or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact
{
    /// <summary>
    /// Loads the contacts of patients.
    /// </summary>
    public interface ILoadPatientContactDataAccessService
    {
        /// <summary>
        /// The return type is nullable, so callers must handle a null result for the given contact
        /// id.
        /// </summary>
        Contact? LoadPatientContact(Guid contactId);
        Task<Contact?> LoadPatientContactAsync(Guid contactId, CancellationToken cancellationToken);

        /// <summary>
        /// The relation type parameter is nullable; the result is a sequence of contacts for the
        /// patient.
        /// </summary>
        IEnumerable<Contact> LoadPatientContactsByPatient(Guid patientId, ContactRelationType? contactRelationType);
        Task<IEnumerable<Contact>> LoadPatientContactsByPatientAsync(Guid patientId, ContactRelationType? contactRelationType, CancellationToken cancellationToken);
    }
}
