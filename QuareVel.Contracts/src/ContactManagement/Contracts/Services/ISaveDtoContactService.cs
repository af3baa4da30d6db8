using QuareVel.Dto.ContactManagement;
using QuareVel.Dto;
using QuareVel.PatientManagement.Model;

namespace QuareVel.ContactManagement.Contracts.Services
{
    /// <summary>
    /// Save dto contact service.
    /// </summary>
    public interface ISaveDtoContactService
    {
        /// <summary>
        /// Add contact.
        /// </summary>
        /// <param name="dtoContact">DTO contact</param>
        /// <returns>Result dto.</returns>
        DtoBusinessEntity Add(DtoContact dtoContact, ContactRelationType relationType);

        /// <summary>
        /// Add contact.
        /// </summary>
        /// <param name="dtoContact">DTO contact</param>
        /// <returns>Result dto.</returns>
        Task<DtoBusinessEntity> Add(DtoContact dtoContact, ContactRelationType relationType, CancellationToken cancellationToken);

        /// <summary>
        /// Update contact.
        /// </summary>
        /// <param name="dtoContact">DTO contact</param>
        /// <returns>Result dto.</returns>
        DtoBusinessEntity Update(DtoContact dtoContact, ContactRelationType relationType);

        /// <summary>
        /// Update contact.
        /// </summary>
        /// <param name="dtoContact">DTO contact</param>
        /// <returns>Result dto.</returns>
        Task<DtoBusinessEntity> UpdateAsync(DtoContact dtoContact, ContactRelationType relationType, CancellationToken cancellationToken);
    }
}
