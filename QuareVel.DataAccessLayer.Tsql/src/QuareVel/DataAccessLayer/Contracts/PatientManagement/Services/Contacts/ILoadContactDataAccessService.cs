/*
 * Defines how to load several Contact objects in one call from a collection of their Guid ids,
 * either synchronously or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Contacts
{
    /// <summary>
    /// Loads contacts by their ids.
    /// </summary>
    public interface ILoadContactDataAccessService
    {
        IEnumerable<Contact> LoadByIds(IEnumerable<Guid> ids);
        /// <summary>
        /// The asynchronous form of LoadByIds, with a token to cancel it.
        /// </summary>
        Task<IEnumerable<Contact>> LoadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);
    }
}
