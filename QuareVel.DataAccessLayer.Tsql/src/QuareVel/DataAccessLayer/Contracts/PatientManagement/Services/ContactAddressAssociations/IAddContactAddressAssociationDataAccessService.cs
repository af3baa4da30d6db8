using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.ContactAddressAssociations
{
    /// <summary>
    /// Adds an association between a contact and a contact address.
    /// </summary>
    public interface IAddContactAddressAssociationDataAccessService
    {
        void Add(ContactToContactAddressAssociation contactAddressAssociation);
        Task AddAsync(ContactToContactAddressAssociation contactAddressAssociation, CancellationToken cancellationToken);
    }
}
