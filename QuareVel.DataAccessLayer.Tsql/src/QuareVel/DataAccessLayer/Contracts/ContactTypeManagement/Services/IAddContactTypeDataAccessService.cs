/*
 * Declares how a new contact type is stored, blocking or asynchronously with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services
{
    /// <summary>
    /// Adds a contact type.
    /// </summary>
    public interface IAddContactTypeDataAccessService
    {
        /// <summary>
        /// Takes the whole contact type model and returns nothing.
        /// </summary>
        void Add(ContactType contactType);
        Task AddAsync(ContactType contactType, CancellationToken cancellationToken);
    }
}
