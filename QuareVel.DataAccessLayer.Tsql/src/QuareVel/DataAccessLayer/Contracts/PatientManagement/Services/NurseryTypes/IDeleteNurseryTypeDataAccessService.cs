/*
 * Defines a synchronous and an asynchronous way to delete a nursery type, identified only by its
 * Guid.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.NurseryTypes
{
    /// <summary>
    /// Deletes a nursery type.
    /// </summary>
    public interface IDeleteNurseryTypeDataAccessService
    {
        void Delete(Guid nurseryTypeId);
        /// <summary>
        /// The token lets callers cancel the pending delete.
        /// </summary>
        Task DeleteAsync(Guid nurseryTypeId, CancellationToken cancellationToken);
    }
}
