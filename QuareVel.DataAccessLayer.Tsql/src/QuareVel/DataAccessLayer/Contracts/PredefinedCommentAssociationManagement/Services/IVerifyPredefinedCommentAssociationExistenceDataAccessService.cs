namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services
{
    /// <summary>
    /// Returns those of the given predefined comment association IDs that are stored.
    /// </summary>
    public interface IVerifyPredefinedCommentAssociationExistenceDataAccessService
    {
        IEnumerable<Guid> VerifyExistenceByAssociationId(IEnumerable<Guid> predefinedCommentAssociationIds);
        Task<IEnumerable<Guid>> VerifyExistenceByAssociationIdAsync(IEnumerable<Guid> predefinedCommentAssociationIds, CancellationToken cancellationToken);
    }
}
