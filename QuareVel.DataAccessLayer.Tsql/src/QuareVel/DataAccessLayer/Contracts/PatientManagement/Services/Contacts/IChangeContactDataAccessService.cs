/*
 * Defines a synchronous and an asynchronous way to write the current values of a Contact to the
 * data store.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts
{
    /// <summary>
    /// Changes a contact.
    /// </summary>
    public interface IChangeContactDataAccessService
    {
        void Change(Contact contact);
        /// <summary>
        /// The token lets callers cancel the pending change.
        /// </summary>
        Task ChangeAsync(Contact contact, CancellationToken cancellationToken);
    }
}
