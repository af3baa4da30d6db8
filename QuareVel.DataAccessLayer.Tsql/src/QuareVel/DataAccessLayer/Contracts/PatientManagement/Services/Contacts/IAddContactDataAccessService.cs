/*
 * Defines a synchronous and an asynchronous way to store one new Contact through the data access
 * layer.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts
{
    /// <summary>
    /// Adds a contact.
    /// </summary>
    public interface IAddContactDataAccessService
    {
        void Add(Contact contact);
        /// <summary>
        /// The token lets callers cancel the pending add.
        /// </summary>
        Task AddAsync(Contact contact, CancellationToken cancellationToken);
    }
}
