/*
 * Defines three ways to delete contact-to-address associations: by an address and contact pair, by
 * the address alone, or by a contact and an AddressType. Each comes as a synchronous and an
 * asynchronous overload.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact.PatientContactAddress
{
    /// <summary>
    /// Deletes associations between contacts and contact addresses.
    /// </summary>
    public interface IDeletePatientContactToContactAddressAssociationDataAccessService
    {
        /// <summary>
        /// The address id comes first and the contact id second, in both this overload and its
        /// asynchronous twin.
        /// </summary>
        void DeletePatientContactToContactAddressAssociation(Guid contactAddressId, Guid contactId);
        Task DeletePatientContactToContactAddressAssociationAsync(Guid contactAddressId, Guid contactId, CancellationToken cancellationToken);

        /// <summary>
        /// Selects associations by the contact address id alone.
        /// </summary>
        void DeletePatientContactToContactAddressAssociation(Guid contactAddressId);
        Task DeletePatientContactToContactAddressAssociationAsync(Guid contactAddressId, CancellationToken cancellationToken);

        /// <summary>
        /// Selects the associations of one contact that have the given address type; this overload
        /// is told apart from the first by its AddressType parameter.
        /// </summary>
        void DeletePatientContactToContactAddressAssociation(Guid contactId, AddressType addressType);
        Task DeletePatientContactToContactAddressAssociationAsync(Guid contactId, AddressType addressType, CancellationToken cancellationToken);
    }
}
