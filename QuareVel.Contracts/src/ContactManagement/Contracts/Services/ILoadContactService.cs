using QuareVel.Dto;
using QuareVel.PatientManagement.Model;

namespace QuareVel.ContactManagement.Contracts.Services
{
    /// <summary>
    /// Load contact service.
    /// </summary>
    public interface ILoadContactService
    {
        /// <summary>
        /// Load contacts by relation type.
        /// </summary>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="activeContactTypesOnly">Indicate if only active contact types should be returned.</param>
        /// <returns>Result dto.</returns>
        DtoBusinessResultEntities<Contact> LoadByRelationType(ContactRelationType relationType, bool activeContactTypesOnly);

        /// <summary>
        /// Load contacts by relation type.
        /// </summary>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="activeContactTypesOnly">Indicate if only active contact types should be returned.</param>
        /// <returns>Result dto.</returns>
        Task<DtoBusinessResultEntities<Contact>> LoadByRelationTypeAsync(ContactRelationType relationType ,bool activeContactTypesOnly, CancellationToken cancellationToken);
    }
}
