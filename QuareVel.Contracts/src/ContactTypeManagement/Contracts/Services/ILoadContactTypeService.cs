using QuareVel.Dto;
using QuareVel.PatientManagement.Model;

namespace QuareVel.ContactTypeManagement.Contracts.Services
{
    /// <summary>
    /// Load contact type service.
    /// </summary>
    public interface ILoadContactTypeService
    {
        /// <summary>
        /// Load contact types.
        /// </summary>
        /// <param name="isActive">Indicate if only active contact types should be returned.</param>
        /// <returns>A dto business result entities containing the contact types.</returns>
        DtoBusinessResultEntities<ContactType> Load(bool? isActive);

        /// <summary>
        /// Load contact types.
        /// </summary>
        /// <param name="isActive">Indicate if only active contact types should be returned.</param>
        /// <returns>A dto business result entities containing the contact types.</returns>
        Task<DtoBusinessResultEntities<ContactType>> LoadAsync(bool? isActive, CancellationToken cancellationToken);

        /// <summary>  
        /// Load contact types by relation type.
        /// </summary>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="isActive">Indicate if only active contact types should be returned.</param>
        /// <returns>A dto business result entities containing the contact types.</returns>
        DtoBusinessResultEntities<ContactType> LoadByRelationType(ContactRelationType relationType, bool? isActive);

        /// <summary>  
        /// Load contact types by relation type.
        /// </summary>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="isActive">Indicate if only active contact types should be returned.</param>
        /// <returns>A dto business result entities containing the contact types.</returns>
        Task<DtoBusinessResultEntities<ContactType>> LoadByRelationTypeAsync(ContactRelationType relationType, bool? isActive, CancellationToken cancellationToken);
    }
}
