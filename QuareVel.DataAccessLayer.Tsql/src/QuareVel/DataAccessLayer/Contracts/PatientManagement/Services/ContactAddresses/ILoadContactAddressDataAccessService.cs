/*
 * Defines how to load several ContactAddress objects in one call from a collection of their Guid
 * ids, either synchronously or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddresses
{
    /// <summary>
    /// Loads contact addresses by their ids.
    /// </summary>
    public interface ILoadContactAddressDataAccessService
    {
        IEnumerable<ContactAddress> LoadByIds(IEnumerable<Guid> contactAddressIds);
        /// <summary>
        /// Despite the singular name, this takes a collection of ids, just like LoadByIds.
        /// </summary>
        Task<IEnumerable<ContactAddress>> LoadByIdAsync(IEnumerable<Guid> contactAddressIds, CancellationToken cancellationToken);
    }
}
