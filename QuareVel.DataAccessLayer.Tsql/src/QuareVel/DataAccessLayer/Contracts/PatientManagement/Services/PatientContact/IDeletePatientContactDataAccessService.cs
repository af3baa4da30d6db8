/*
 * Blocking and awaitable deletes of one patient contact, keyed by the contact ID alone rather than
 * by the patient.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact
{
    /// <summary>
    /// Deletes a contact of a patient.
    /// </summary>
    public interface IDeletePatientContactDataAccessService
    {
        void DeletePatientContact(Guid contactId);
        /// <summary>
        /// The token lets the caller cancel the pending delete.
        /// </summary>
        Task DeletePatientContactAsync(Guid contactId, CancellationToken cancellationToken);
    }
}
