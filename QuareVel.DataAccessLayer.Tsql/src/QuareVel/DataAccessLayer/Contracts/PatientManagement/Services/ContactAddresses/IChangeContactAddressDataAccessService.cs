/*
 * Defines a synchronous and an asynchronous way to write the current values of a ContactAddress to
 * the data store.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses
{
    /// <summary>
    /// Changes a contact address.
    /// </summary>
    public interface IChangeContactAddressDataAccessService
    {
        void Change(ContactAddress contactAddress);
        /// <summary>
        /// The returned Task completes when the change is written, and the token can cancel it.
        /// </summary>
        Task ChangeAsync(ContactAddress contactAddress, CancellationToken cancellationToken);
    }
}
