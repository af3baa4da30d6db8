/*
 * Declares how a contact type is deleted by its ID, blocking or asynchronously with cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services
{
    /// <summary>
    /// Deletes a contact type.
    /// </summary>
    public interface IDeleteContactTypeDataAccessService
    {
        /// <summary>
        /// Needs only the Guid key, so callers don't have to load the contact type first.
        /// </summary>
        void Delete(Guid contactTypeId);
        Task DeleteAsync(Guid contactTypeId, CancellationToken cancellationToken);
    }
}
