/*
 * Defines a synchronous and an asynchronous way to store one new ContactAddress through the data
 * access layer.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses
{
    /// <summary>
    /// Adds a contact address.
    /// </summary>
    public interface IAddContactAddressDataAccessService
    {
        void Add(ContactAddress contactAddress);
        /// <summary>
        /// Takes a CancellationToken so callers can stop the pending add.
        /// </summary>
        Task AddAsync(ContactAddress contactAddress, CancellationToken cancellationToken);
    }
}
