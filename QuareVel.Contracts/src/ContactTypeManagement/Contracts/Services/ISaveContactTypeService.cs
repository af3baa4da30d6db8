using QuareVel.Dto;
using QuareVel.PatientManagement.Model;

namespace QuareVel.ContactTypeManagement.Contracts.Services
{
    /// <summary>
    /// Save contact type service.
    /// </summary>
    public interface ISaveContactTypeService
    {
        /// <summary>
        /// Add contact type.
        /// </summary>
        /// <param name="contactType">Contact type.</param>
        /// <returns>Result dto.</returns>
        DtoBusinessEntity Add(ContactType contactType);

        /// <summary>
        /// Add contact type.
        /// </summary>
        /// <param name="contactType">Contact type.</param>
        /// <returns>Result dto.</returns>
        Task<DtoBusinessEntity> Add(ContactType contactType, CancellationToken cancellationToken);
    
        /// <summary>
        /// Update contact type.
        /// </summary>
        /// <param name="contactType">Contact type.</param>
        /// <returns>Result dto.</returns>
        DtoBusinessEntity Update(ContactType contactType);

        /// <summary>
        /// Update contact type.
        /// </summary>
        /// <param name="contactType">Contact type.</param>
        /// <returns>Result dto.</returns>
        Task<DtoBusinessEntity> UpdateAsync(ContactType contactType, CancellationToken cancellationToken);
    }
}
