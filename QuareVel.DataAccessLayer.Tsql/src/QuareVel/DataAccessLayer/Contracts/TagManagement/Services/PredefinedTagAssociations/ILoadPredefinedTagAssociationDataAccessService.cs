/*
 * Contract that loads the predefined tag associations of several references at once, keyed by a
 * collection of reference IDs, blocking or awaitable.
 */
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTagAssociations
{
    /// <summary>
    /// Loads the predefined tag associations of references.
    /// </summary>
    public interface ILoadPredefinedTagAssociationDataAccessService
    {
        IEnumerable<PredefinedTagAssociation> LoadByReferenceId(IEnumerable<Guid> referenceIds);
        Task<IEnumerable<PredefinedTagAssociation>> LoadByReferenceIdAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken);
    }
}
