/*
 * Declares how contact types are loaded, either all of them or those of one relation type, each
 * filtered by activity, blocking or asynchronously.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services
{
    /// <summary>
    /// Loads contact types; a <see langword="null"/> <c>isActive</c> loads active and inactive ones.
    /// </summary>
    public interface ILoadContactTypeDataAccessService
    {
        /// <summary>
        /// Filters by activity alone, across all relation types.
        /// </summary>
        IEnumerable<ContactType> Load(bool? isActive);
        Task<IEnumerable<ContactType>> LoadAsync(bool? isActive, CancellationToken cancellationToken);

        /// <summary>
        /// Narrows the same activity filter to one ContactRelationType.
        /// </summary>
        IEnumerable<ContactType> LoadByRelationType(ContactRelationType relationType, bool? isActive);
        Task<IEnumerable<ContactType>> LoadByRelationTypeAsync(ContactRelationType relationType, bool? isActive, CancellationToken cancellationToken);
    }
}
