/*
 * Takes association ids and returns the missing ones as DtoBusinessResultValues of Guid, the same
 * shape as the patient missing-id contract.
 */
using QuareVel.Dto;

namespace QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;

public interface ILoadMissingPredefinedCommentAssociationIdsService
{
    DtoBusinessResultValues<Guid> GetMissingAssociationIds(IEnumerable<Guid> predefinedCommentAssociationIds);

    Task<DtoBusinessResultValues<Guid>> GetMissingAssociationIdsAsync(
        IEnumerable<Guid> predefinedCommentAssociationIds,
        CancellationToken cancellationToken);
}
