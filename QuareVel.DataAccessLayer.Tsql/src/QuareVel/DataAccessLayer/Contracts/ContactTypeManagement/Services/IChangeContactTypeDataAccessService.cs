/*
 * Declares how an existing contact type is changed, blocking or asynchronously with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services
{
    /// <summary>
    /// Changes a contact type.
    /// </summary>
    public interface IChangeContactTypeDataAccessService
    {
        /// <summary>
        /// Receives the whole contact type model, not single changed fields.
        /// </summary>
        void Change(ContactType contactType);
        Task ChangeAsync(ContactType contactType, CancellationToken cancellationToken);
    }
}
