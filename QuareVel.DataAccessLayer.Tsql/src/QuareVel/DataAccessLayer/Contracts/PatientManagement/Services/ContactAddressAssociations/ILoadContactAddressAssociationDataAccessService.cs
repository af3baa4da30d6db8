using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations
{
    /// <summary>
    /// Loads contact to contact address associations; a <see langword="null"/> filter is not applied.
    /// </summary>
    public interface ILoadContactAddressAssociationDataAccessService
    {
        IEnumerable<ContactToContactAddressAssociation> LoadByContactIds(IEnumerable<Guid>? contactIds, IEnumerable<AddressType>? addressTypes);
        Task<IEnumerable<ContactToContactAddressAssociation>> LoadByContactIdsAsync(IEnumerable<Guid>? contactIds, IEnumerable<AddressType>? addressTypes, CancellationToken cancellationToken);
    }
}
