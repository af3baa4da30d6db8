/*
 * Defines how to load one ContactAddress by its id, or the addresses of a contact, optionally
 * filtered by AddressType, either synchronously or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress
{
    /// <summary>
    /// Loads contact addresses by id or by contact.
    /// </summary>
    public interface ILoadPatientContactAddressDataAccessService
    {
        /// <summary>
        /// Unlike LoadPatientContact, this single lookup's return type is not marked nullable.
        /// </summary>
        ContactAddress LoadPatientContactAddress(Guid contactAddressId);
        Task<ContactAddress> LoadPatientContactAddressAsync(Guid contactAddressId, CancellationToken cancellationToken);

        /// <summary>
        /// The address type parameter is nullable; the result is a sequence of the contact's
        /// addresses.
        /// </summary>
        IEnumerable<ContactAddress> LoadPatientContactAddressesByContact(Guid contactId, AddressType? addressType);
        Task<IEnumerable<ContactAddress>> LoadPatientContactAddressesByContactAsync(Guid contactId, AddressType? addressType, CancellationToken cancellationToken);
    }
}
