/*
 * Defines a synchronous and an asynchronous way to delete one contact address by its Guid.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress
{
    /// <summary>
    /// Deletes a contact address.
    /// </summary>
    public interface IDeletePatientContactAddressDataAccessService
    {
        void DeletePatientContactAddress(Guid contactAddressId);
        /// <summary>
        /// The token lets callers cancel the pending delete.
        /// </summary>
        Task DeletePatientContactAddressAsync(Guid contactAddressId, CancellationToken cancellationToken);
    }
}
